/*
 * Loads every BaseSkill asset under the Resources folder "Skills" the first time any getter is
 * called. It then caches typed views: the attack skills, the super skills, and the first fatality
 * and first block skill found. Getters hand out the cached lists themselves, so a change made by
 * one caller is seen by every caller.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SkillList
{
	static List<BaseSkill> all;
	static List<AttackSkill> attackSkills;
	static List<SuperSkill> superSkills;
	static BlockSkill block;
	static FatallitySkill fatal;

	const string PATH = "Skills";

	static bool inited;

	static void Init()
	{
		if( inited )	return;

		all = new List< BaseSkill >( Resources.LoadAll< BaseSkill >( PATH ) );

		attackSkills = new List< AttackSkill >();

		foreach( var sk in all )
		{
			// SuperSkill and FatallitySkill derive from AttackSkill, so those assets also end up
			// in attackSkills.
			var asc = sk as AttackSkill;
			if( asc != null )
			{
				attackSkills.Add( asc );
			}
		}

		superSkills = new List<SuperSkill>();

		foreach( var ss in all )
		{
			var ssc = ss as SuperSkill;
			if( ssc != null )
			{
				superSkills.Add( ssc );
			}
		}

		// Find returns null when no asset of that type exists, and GetFatallity or GetBlock then
		// return null.
		fatal = (FatallitySkill)all.Find( obj => obj is FatallitySkill );
		block = ( BlockSkill )all.Find( obj => obj is BlockSkill );

		inited = true;
	}

	public static List<BaseSkill> GetAll()
	{
		Init();
		return all;
	}

	public static List< AttackSkill > GetAttackSkills()
	{
		Init();
		return attackSkills;
	}

	public static List<SuperSkill> GetSuperSkills()
	{
		Init();
		return superSkills;
	}

	public static FatallitySkill GetFatallity()
	{
		Init();
		return fatal;
	}

	public static BlockSkill GetBlock()
	{
		Init();
		return block;
	}
}
