// Stand-in for the Unity engine's UI, events and pointer events: values kept, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal abstract List<Delegate> Listeners { get; }

		internal object Copy(Dictionary<object, object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (var d in Listeners)
				copy.Listeners.Add(d.Target != null && map.TryGetValue(d.Target, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<Delegate> listeners = new List<Delegate>();
		internal override List<Delegate> Listeners { get { return listeners; } }
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<Delegate> listeners = new List<Delegate>();
		internal override List<Delegate> Listeners { get { return listeners; } }
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		float fadeFrom = 1f, fadeTo = 1f, fadeStart, fadeDuration;

		/// <summary>Fades the drawn alpha (not the colour) to alpha over duration.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = GetAlpha();
			fadeTo = alpha;
			fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
			fadeDuration = duration;
			fadeUnscaled = ignoreTimeScale;
		}

		bool fadeUnscaled;

		public float GetAlpha()
		{
			float now = fadeUnscaled ? Time.unscaledTime : Time.time;
			return fadeDuration <= 0f ? fadeTo : Mathf.Lerp(fadeFrom, fadeTo, (now - fadeStart) / fadeDuration);
		}
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Slider : Behaviour
	{
		float _value;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return _value; }
			set
			{
				// Always clamped to 0..1 here, since this stub has no minValue, maxValue or
				// wholeNumbers; Unity's Slider clamps to its own range and can round to whole
				// numbers.
				value = Mathf.Clamp01(value);
				if (value == _value) return;
				_value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Button : Behaviour
	{
		/// <summary>
		/// Nothing raises onClick in this stub, because Button handles no pointer or submit events;
		/// Unity's Button invokes it when clicked.
		/// </summary>
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class PointerEventData
	{
		public int pointerId;
		public Vector2 position;
	}
}
