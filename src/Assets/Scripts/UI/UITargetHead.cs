/*
 * Registers as the player's head marker under a Controller, else the enemy's.
 */
using UnityEngine;

public class UITargetHead : MonoBehaviour
{
	public static UITargetHead player, enemie;

	private void Start()
	{
		if (GetComponentInParent<Controller>() == null)
			enemie = this;
		else
			player = this;
	}
}
