/*
 * Asset data for the finishing move: an attack skill with a distance field, creatable from the
 * asset menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class FatallitySkill : AttackSkill
{
	public float distanceToAttack;
}
