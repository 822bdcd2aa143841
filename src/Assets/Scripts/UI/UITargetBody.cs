/*
 * Stores itself as player under a Controller, else as enemie.
 */
using UnityEngine;

public class UITargetBody : MonoBehaviour
{
	public static UITargetBody player, enemie;

	private void Start()
	{
		if (GetComponentInParent<Controller>() == null)
			enemie = this;
		else
			player = this;
	}
}
