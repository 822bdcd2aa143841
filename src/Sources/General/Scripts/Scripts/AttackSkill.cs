/*
 * Attack skill asset holding per-level damage, the animator states or clips to play when its hits
 * land, a hit area, and an optional preparation clip with its start and failed trigger names.
 * Level lookups go through the base class, which reads the levelsSetup array returned here.
 */
using UnityEngine;
using System;

[CreateAssetMenu]
public class AttackSkill : BaseSkill {

	public bool onlyHuman;
    public string hitReactionStateName;
    public string[] hitReactionStateNames;
    public AnimationClip hitReaction;
    public AnimationClip[] reactions;
	public HitArea hitArea;
    public AnimationClip preparation;
    public string preparationFailed;
	public string preparationStart;
	public AttackSkillLevelSetup[] levelsSetup;

    /// <summary>
    /// When hitReactionStateName is empty, the hitReaction clip's name is used instead, so that
    /// clip must be assigned in that case.
    /// </summary>
    public string GetHitReaction() {
		if (string.IsNullOrEmpty (hitReactionStateName)) {
			return hitReaction.name;
		}
		return hitReactionStateName;
    }

    public float GetDamage(int level)
    {
        return GetLevel<AttackSkillLevelSetup>(level).damage;
    }

    protected override BaseSkillLevelSetup[] GetLevelSetups()
    {
        return levelsSetup;
    }

    public enum HitArea
    {
        high, low
    }

	[Serializable]
    public class AttackSkillLevelSetup: BaseSkillLevelSetup
    {
		[Header("Урон")]
		public float damage;
    }
}
