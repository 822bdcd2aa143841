/*
 * Block skill asset whose per-level setup adds blockValue, which Character.TakeDamage subtracts
 * from each incoming hit while this skill is running.
 */
using UnityEngine;
using System;

public class BlockSkill : BaseSkill
{
	[Header("Уровни:")]
	public BlockSkillLevelSetup[] levelsSetup;

	protected override BaseSkillLevelSetup[] GetLevelSetups()
	{
		return levelsSetup;
	}

	public float GetBlockValue(int level)
	{
		return GetLevel<BlockSkillLevelSetup>(level).blockValue;
	}

	[Serializable]
	public class BlockSkillLevelSetup: BaseSkillLevelSetup
	{
		[Header("Поглощаемый урон")]
		public float blockValue;
	}
}
