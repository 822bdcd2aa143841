/*
 * Runs a tap-to-fill meter for a fixed real-time window while slowing time and blocking pause.
 * Each OnClick adds 0.1, and the meter drains every frame. At the end the callback is told whether
 * the meter passed a success point set by difficulty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class FatallityCombo : MonoBehaviour
{
	public RectTransform comboBase, comboTarget, comboMeter;
	public float time = 3;
	public UnityEvent onBegin, onEnd;

	[Range(0, 1)]
	public float difficulty;

	float decreasingSpeed;
	float clickCost = 0.1f;
	float meter;
	float successPoint;

	public void OnClick()
	{
		meter += clickCost;
	}

	public void MakeCombo(System.Action<bool> onEnd)
	{
		StartCoroutine(BeginCombo(onEnd));
	}

	IEnumerator BeginCombo(System.Action<bool> _end)
	{
		GameOver.canPause = false;

		onBegin.Invoke();
		comboBase.gameObject.SetActive(true);
		meter = 0;

		// Difficulty 0 gives 0.5 and 0.6 gives 0.8; 1 would give 1.0 but is clamped to 0.85.
		successPoint = 0.5f + difficulty / 2f;
		successPoint = Mathf.Clamp(successPoint, 0.5f, 0.85f);

		decreasingSpeed = Mathf.Lerp(0.1f, 0.4f, difficulty);

		float start = Time.realtimeSinceStartup;
		float end = start + time;
		while (Time.realtimeSinceStartup < end)
		{
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.1f, .5f);
			// The drain uses scaled delta time, so it slows along with the time scale.
			meter -= decreasingSpeed * Time.deltaTime;
			meter = Mathf.Clamp01(meter);

			UpdateGraphix();
			yield return null;
		}
		Time.timeScale = 1;
		onEnd.Invoke();
		comboBase.gameObject.SetActive(false);

		_end(meter > successPoint);

		GameOver.canPause = true;
	}

	void UpdateGraphix()
	{
		comboTarget.localScale = Vector3.one * successPoint;
		comboMeter.localScale = Vector3.one * meter;
	}
}
