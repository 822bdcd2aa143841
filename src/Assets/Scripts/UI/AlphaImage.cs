/*
 * Fades the Image on the same object when enabled: either one fade between black (or its current
 * color) and clear, or an endless loop from its current color to clear and back. Disabling stops
 * both coroutines by name. An object without an Image logs a message and removes this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlphaImage : MonoBehaviour
{
	public float Duration;
	public bool FadeIn;
	public bool Custom;
	public bool Loop;

	Image item;

	void Awake()
	{
	
	}

	void OnEnable()
	{
		if (GetComponent<Image>())
		{
			item = GetComponent<Image>();
			if (!Loop)
				StartCoroutine("LerpAlpha");
			else
				StartCoroutine("LerpLoop");
		}
		else 
		{
			Debug.Log("Нет изображения на объекте.");
			Destroy(this);
		}
	}

	void OnDisable()
	{
		StopCoroutine("LerpAlpha");
		StopCoroutine("LerpLoop");
	}

	IEnumerator LerpAlpha()
	{
		float endTime = Time.time + Duration;
		Color Start, End;

		if (!FadeIn)
		{
			if (!Custom)
				Start = Color.black;
			else
				Start = item.color;
			End = Color.clear;
		}
		else
		{
			Start = Color.clear;

			if (!Custom)
				End = Color.black;
			else
				End = item.color;
		}
		while (Time.time < endTime)
		{
			// t rises from 0 to 1 over the fade; with Duration 2 and one second left, 1/2 gives
			// 0.5, then 1 - 0.5 = 0.5.
			float t = (endTime - Time.time) / Duration;
			t = 1 - t;
			item.color = Color32.Lerp(Start, End, t);
			yield return null;
		}
		// Sets the exact end color, because the loop exits before t reaches 1.
		item.color = End;
	}

	IEnumerator LerpLoop()
	{	
		float endTime = Time.time + Duration;
		Color Start = item.color, End = Color.clear;
		while (Time.time < endTime)
		{
			float t = (endTime - Time.time) / Duration;
			t = 1 - t;
			item.color = Color32.Lerp(Start, End, t);
			yield return null;
		}
		endTime = Time.time + Duration;
		while (Time.time < endTime)
		{
			float t = (endTime - Time.time) / Duration;
			t = 1 - t;
			item.color = Color32.Lerp(End, Start, t);
			yield return null;
		}
		// Starts a new instance so the cycle repeats until OnDisable stops it by name.
		StartCoroutine("LerpLoop");
	}
}
