/*
 * Asset data for a super attack: an attack skill with its own distance field, creatable from the
 * asset menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class SuperSkill : AttackSkill
{
	public float distanceToAttack;
}
