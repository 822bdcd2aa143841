/*
 * Each frame, resizes this RectTransform to a square. The size is measured against the smaller
 * side of the reference resolution and mapped onto the smaller side of the screen.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour 
{
	public float size;
	public Vector2 relativeResolution;
	
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		RecalulateSize ();
	}

	void RecalulateSize ()
	{
		RectTransform _r = transform as RectTransform;
		float relativeRes = Mathf.Min (relativeResolution.x, relativeResolution.y);
		float absoluteRes = Mathf.Min (Screen.width, Screen.height);
		// For example, size 100 with a reference of 1080 by 1920 on a 720 by 1280 screen gives 100
		// / 1080 * 720 ≈ 66.7 pixels.
		float pixelSize = (size / relativeRes) * absoluteRes;
		_r.sizeDelta = new Vector2 (pixelSize, pixelSize);
	}
}
