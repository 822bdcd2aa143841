/*
 * Keeps this UI element over the head or body marker of the player or enemy. Each frame it
 * converts the marker's world position to screen space through the main camera.
 */
using UnityEngine;

public class UITargetFollower : MonoBehaviour
{
	public bool self;
	public Target target;
	public enum Target
	{
		head,
		body
	}

	void Start ()
	{

	}

	void Update ()
	{
		// Skipped while no main camera exists.
		if (Camera.main)
			transform.position = Camera.main.WorldToScreenPoint(GetTargetPosition());
	}

	Vector3 GetTargetPosition()
	{
		if (self)
		{
			if (target == Target.head)
				return UITargetHead.player.transform.position;
			else if (target == Target.body)
				return UITargetBody.player.transform.position;
			else
				return Vector3.zero;
		}
		else
		{
			if (target == Target.head)
				return UITargetHead.enemie.transform.position;
			else if (target == Target.body)
				return UITargetBody.enemie.transform.position;
			else
				return Vector3.zero;
		}
	}
}
