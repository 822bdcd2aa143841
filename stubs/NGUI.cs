// Stand-in for NGUI: tweens that move a value from `from` to `to` over `duration`, and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray()) d.callback();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	bool forward = true;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = forward ? 0f : 1f;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		float delta = duration > 0f ? Time.deltaTime / duration : 1f;
		tweenFactor = Mathf.Clamp01(tweenFactor + (forward ? delta : -delta));
		OnUpdate(tweenFactor);
		// Always stops at the end. NGUI stops only in its Once style and repeats under Loop or
		// PingPong, which this stub lacks.
		if (tweenFactor == (forward ? 1f : 0f)) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenTransform : UITweener
{
	public Transform from, to;

	protected override void OnUpdate(float factor)
	{
		if (from && to) transform.position = Vector3.Lerp(from.position, to.position, factor);
	}
}
