/*
 * Shows the left or right punch prompt according to the fatality behaviour's waiting flags. It
 * shrinks the active prompt over an unscaled timeout, then invokes the callback.
 */
using UnityEngine;
using System.Collections;

public class FatallityPunching : MonoBehaviour
{
	public GameObject left, right;
	public float punchDelay;

	FatallityBehaviour _fbeh;
	FatallityBehaviour fbeh { get { if (!_fbeh) { _fbeh = FindObjectOfType<FatallityBehaviour>(); } return _fbeh; } }

	IEnumerator CountDown(float timeout, System.Action callback)
	{
		if (fbeh.waitingLeft)
			left.SetActive(true);
		if (fbeh.waitingRight)
			right.SetActive(true);
		float start = Time.unscaledTime;
		float end = Time.unscaledTime + timeout;
		while (Time.unscaledTime < end)
		{
			// t grows from 0 to 1; with a 2 second timeout, at 0.5 seconds the scale is 1 - 0.25 =
			// 0.75.
			float t = (Time.unscaledTime - start) / timeout;
			Transform target = null;
			if (fbeh.waitingLeft)
			{
				target = left.transform;
			}

			// When both sides wait, right is checked last, so only the right prompt shrinks.
			if (fbeh.waitingRight)
			{
				target = right.transform;
			}

			if (target)
				target.localScale = Vector3.one * (1 - t);
			yield return null;
		}
		callback();
	}

	IEnumerator SlowMo(float timeout)
	{
		yield return null;
	}
}
