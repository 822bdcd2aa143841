/*
 * While the camera's aim point stays within 3 units of x = 0, walks a referee sideways after it.
 * The raw horizontal offset goes to the animator, and IK turns the referee's head toward the
 * point.
 */
using UnityEngine;

public class Referee : MonoBehaviour
{
	public float Speed;
	public FCamera FCamera;

	private Animator _animator;

	void Start()
	{
		_animator = GetComponent<Animator>();
	}

	void Update()
	{
		var targetPos = FCamera.target;

		if (targetPos.x > 3f || targetPos.x < -3f)
			return;

		var direction = (targetPos - transform.position);

		var horizonatalDirection = direction.x;

		_animator.SetFloat("direction", horizonatalDirection);

		// Clamped only after reaching the animator, so movement is capped at Speed units per
		// second while the animator sees the full offset.
		horizonatalDirection = Mathf.Clamp(horizonatalDirection, -1f, 1f);

		this.transform.position += new Vector3(horizonatalDirection * Speed * Time.deltaTime, 0, 0);
	}

	void OnAnimatorIK(int layerIndex)
	{
		_animator.SetLookAtPosition(FCamera.target);
		_animator.SetLookAtWeight(1f, .8f, 1f);
	}
}
