/*
 * Fight camera that aims each late frame at the midpoint of two tracked points; each point is a
 * fighter's head or body marker plus an offset. When fluctuate is on, it also sways around its
 * start position. A shake coroutine, started by any character's damage event, adds a positional
 * offset that Fluctuate applies. Subscriptions cover the Character objects present when the
 * component is enabled or disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FCamera : MonoBehaviour
{
    public FCamera.FCameraTarget follower1;
    public FCamera.FCameraTarget follower2;
    public bool fluctuate;
	public AnimationCurve fluctuationX;
	public bool shake;
	public Vector3 shakeMaxValue;
	public AnimationCurve shakeCurve;
    public float shakeDuration = 1f;
	public float shakeFovDuration;
	public float shakeFovDefault;
	public float shakeFovTarget;
	public AnimationCurve shakeFovCurve;

	private Vector3 startPos;
	private Vector3 fluctuation;
	private Vector3 shakePos;
	private Camera _cam;

    private Vector3 pivot1
    {
        get
        {
            return follower1.GetPosition();
        }
    }

    private Vector3 pivot2
    {
        get
        {
            return follower2.GetPosition();
        }
    }

    public Vector3 target
    {
        get
        {
            // Lerp at 0.5 gives the midpoint of the two pivots; Referee reads this point too.
            return Vector3.Lerp(pivot1, pivot2, 0.5f);
        }
    }

    [System.Serializable]
    public class FCameraTarget
    {
        public UITargetFollower.Target followerTarget;
        public bool player;
        public Vector3 correction;

        /// <summary>
        /// player selects the player's markers, otherwise the enemy's; any target other than head
        /// falls back to body.
        /// </summary>
        public Vector3 GetPosition()
        {
            Vector3 result;
            if (player)
            {
                if (followerTarget == UITargetFollower.Target.head)
                    result = UITargetHead.player.transform.position;
                else
                    result = UITargetBody.player.transform.position;
            }
            else
            {
                if (followerTarget == UITargetFollower.Target.head)
                    result = UITargetHead.enemie.transform.position;
                else
                    result = UITargetBody.enemie.transform.position;
            }
            return result + correction;
        }
    }

	void OnEnable()
	{
		// Only characters that exist at enable time are subscribed.
		foreach (var ch in FindObjectsOfType<Character>())
		{
			ch.onTakeDamage += OnShake;
			ch.onUseSkill += OnUseSkill;
		}
	}

	void OnDisable()
	{
		foreach (var ch in FindObjectsOfType<Character>())
		{
			ch.onTakeDamage -= OnShake;
			ch.onUseSkill -= OnUseSkill;
		}
	}

    void Start()
    {
		startPos = transform.position;
		_cam = GetComponent<Camera>();
	}

    void LateUpdate()
    {
		// Aiming in LateUpdate uses positions after the targets have moved this frame.
		LookAt(target);
		Fluctuate();
    }

    void LookAt(Vector3 t)
    {
        transform.LookAt(t);
    }

	void Fluctuate()
	{
		if (!fluctuate)
		{
			return;
		}
		// The horizontal sway frequency follows the curve over time and the vertical term is a
		// slow cosine; both are scaled by 0.3.
		fluctuation.x = Mathf.Sin(Time.time * fluctuationX.Evaluate(Time.time));
		fluctuation.y = Mathf.Cos(Time.time * 0.1f);
		fluctuation = fluctuation * 0.3f;
		// This is the only line that applies shakePos, and it runs only while fluctuate is true.
		transform.position = startPos + fluctuation + shakePos;
	}

	public void OnShake(BaseSkill skill)
	{
		if (!shake)
		{
			return;
		}
		StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		var start = Time.time;
		var end = Time.time + shakeDuration;
		while (Time.time < end)
		{
			// t runs from 0 to 1 over shakeDuration. Halfway through a 1-second shake, t is 0.5
			// and the offset is shakeMaxValue times the curve at 0.5.
			var t = (Time.time - start) / shakeDuration;
			var v = shakeCurve.Evaluate(t);
			shakePos = shakeMaxValue * v;
			yield return null;
		}
		// Zeroed so the camera goes back to its sway position when the shake ends.
		shakePos = Vector3.zero;
	}

	void OnUseSkill(BaseSkill baseSkill)
	{

	}

	IEnumerator ShakeFov()
	{
		var start = Time.time;
		var end = Time.time + shakeFovDuration;

		while (Time.time < end)
		{
			// The field of view blends from default toward target by the curve value, then snaps
			// back to the default at the end.
			var t = (Time.time - start) / shakeFovDuration;
			var fv = shakeFovCurve.Evaluate(t);

			var fov = Mathf.Lerp(shakeFovDefault, shakeFovTarget, fv);
			_cam.fieldOfView = fov;
			yield return null;
		}
		_cam.fieldOfView = shakeFovDefault;
	}
}
