/*
 * Faces the assigned Target each LateUpdate, after the target has moved for the frame.
 */
using UnityEngine;

public class SimpleLookAt : MonoBehaviour
{

	public Transform Target;

	void LateUpdate()
	{
		transform.LookAt(Target);
	}
}
