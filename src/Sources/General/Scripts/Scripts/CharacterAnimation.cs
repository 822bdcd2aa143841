/*
 * Drives a fighter's Animator from its Character's events. Starting a skill fires that skill's
 * trigger, or holds the Block bool for a block. Taking damage plays a reaction state, death plays
 * a stunned or dead state, and the enemy's death schedules a Win trigger a second later. Hits are
 * counted since the enemy last started a skill, and that count picks successive reaction states.
 * PrepareSkill and CancelPreparation handle an attack's optional wind-up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterAnimation : MonoBehaviour
{

    public Animator anim {
        get {
            if (!_anim) {
                _anim = GetComponent<Animator>();
            }
            return _anim;
        }
    }
    private Animator _anim;
    public Character ch;
    public AnimationClip[] hitHead;
    public AnimationClip[] hitBody;
    public List<HitAnimation> hits;
    BaseSkill lastSkill;
    int comboCount = 0;

    public bool isPlayer {
        get {
            return GetComponent<Controller>();
        }
    }

    // Use this for initialization
    void Start () {
		// ch and ch.enemie must be assigned before Start, since the event subscriptions are made
		// here.
		ch.enemie.onUseSkill += OnEnemieSkill;
		ch.enemie.onDeath += Win;
		ch.onDeath += Die;
		ch.onUseSkill += OnSkill;
		ch.onTakeDamage += OnTakeDamage;
	}

	void OnSkill (BaseSkill s) {
		if (s is BlockSkill) {
			anim.SetBool("Block", true);
			// CancelInvoke also drops any pending CancelBlock from an earlier block, so repeated
			// blocks extend the hold. The bool clears 0.1 s after the block's length unless a
			// block is still running then.
			CancelInvoke();
			Invoke("CancelBlock", s.GetLength()+0.1f);
		} else {
			anim.SetTrigger (s.animationTrigger);
		}
	}

	void OnEnemieSkill (BaseSkill s) {
		lastSkill = null;
		comboCount = 0;
	}

	public bool IsIdle () {
		return anim.GetCurrentAnimatorStateInfo (0).IsName("IdleBlend");
	}

	public void ClearTriggers () {
		var list = ch.skillSets;
		foreach (var item in list)
		{
			if (!string.IsNullOrEmpty(item.skill.animationTrigger))
				anim.ResetTrigger (item.skill.animationTrigger);
			var attackMv = item.skill as AttackSkill;
			if (attackMv) {
				if (attackMv.preparation) {
					anim.ResetTrigger (attackMv.preparationFailed);
					anim.ResetTrigger (attackMv.preparationStart);
				}
			}
		}
	}

	void OnTakeDamage (BaseSkill skill) {

		if (ch.currentSkill is BlockSkill) {
			anim.Play ("F_Block_Center");
			return;
		}

		if (skill is FatallitySkill) {
			return;
		}

		if (!ch.alive) {
			return;
		}

		ClearTriggers ();

		var atSkill = skill as AttackSkill;

		// The enemy starting a skill resets lastSkill, so a skill with three effect delays plays
		// reaction indices 0, 1 and 2. Once the index passes the arrays, the single default
		// reaction is used.
		if (lastSkill == skill) {
			comboCount++;
		} else {
			lastSkill = skill;
			comboCount = 0;
		}
		string str;
		if (atSkill.hitReactionStateNames != null && 
			atSkill.hitReactionStateNames.Length>0 && 
			comboCount<atSkill.hitReactionStateNames.Length) {
			str = atSkill.hitReactionStateNames [comboCount];
		} 
		 else if (atSkill.reactions != null && atSkill.reactions.Length > 0 && comboCount < atSkill.reactions.Length) {
			str = atSkill.reactions[comboCount].name;
		}
		else {
			str = atSkill.GetHitReaction ();
		}

		anim.Play (str);
	}

	void CancelBlock () {
		if (ch.currentSkill is BlockSkill)
			return;
		anim.SetBool("Block", false);
	}

	void Die (BaseSkill skill) {
		if (skill is FatallitySkill) {
			anim.Play ("dead");
		} else {
			var att = skill as AttackSkill;
			if (att != null && att.hitArea == AttackSkill.HitArea.high) {
				anim.Play ("F_Stunned_2");
			} else {
				anim.Play ("F_Stunned");
			}
			anim.SetBool ("alive", false);
		}
	}

	public void PrepareSkill (AttackSkill skill) {
		if (skill.preparation) {
            var level = ch.skillSets.Find((o) => { return o.skill == skill; }).level;
            var skillSpeed = skill.GetLevel<AttackSkill.AttackSkillLevelSetup>(level).speed;
			var prepLength = skill.preparation.length;
			// Scales the wind-up so the preparation clip matches the level's speed: a 0.5 s clip
			// at speed 2 gets a multiplier of 4.
			float speed = skillSpeed / prepLength;
			anim.SetFloat ("Punch_Strong_Speed", speed);
			anim.SetTrigger (skill.preparationStart);
			anim.ResetTrigger (skill.preparationFailed);
			anim.ResetTrigger (skill.animationTrigger);
		}
	}

	public void CancelPreparation (AttackSkill skill) {
		if (skill.preparation) {
			anim.SetTrigger (skill.preparationFailed);
		}
	}

	private void Win (BaseSkill obj) {
		Invoke ("SetWinTrigger", 1);
	}

	private void SetWinTrigger () {
		anim.SetTrigger ("Win");
	}

	[Serializable]
	public class HitAnimation {
		public AttackSkill skill;
		public AnimationClip clip;
	}
}
