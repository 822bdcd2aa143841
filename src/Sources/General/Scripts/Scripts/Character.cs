/*
 * Combat state of one fighter: health, clamped energy, the running skill and a link to its
 * opponent. UseSkill checks CanUseSkill and energy, spends energy and raises onUseSkill. It then
 * starts PostAttack, which hits the enemy through DoDamage and TakeDamage at each scaled effect
 * delay, and CoolDown, which clears the running skill after the skill's length. TakeDamage
 * subtracts an active block, grants energy to both fighters and, on an unblocked hit, interrupts
 * the victim.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class Character : MonoBehaviour {

    private const bool isDebug = false;
	public const float comboDelay = 2f;
	public const float distanceToAttack = 1.52f;

    public bool invulnearability = false;
	public string charName;
	public int level;
	public float maxHP;
	private float _energy = 0;
	public Character enemie;
	public List<SkillSet> skillSets;
	public BaseSkill currentSkill;
	public BaseSkill lastSkill;
	public bool cooldown;

	public Action<BaseSkill> onDeath = (a)=>{};
	public Action<BaseSkill> onTakeDamage = (a)=>{};
	public Action<BaseSkill> onUseSkill = (a)=>{};
	public Action<BaseSkill> onDoDamege = (a)=>{};
	public Action onEnergyGained = ()=>{};
	public bool alive = true;
	public float maxEnergy = 100;
	public float currentHP {get; private set; }
	public float energy {
		get {
			return _energy;
		}
		set {
			_energy = Mathf.Clamp (value, 0, maxEnergy);
		}
	}
	public bool canUseSkill = true;

	public float lastSkillTime {get; private set; }
	private Vector3 startPosition;

	private void Awake(){
		startPosition = transform.position;
		ResetValues ();
	}

	public void ResetValues () {
		alive = true;
		currentHP = maxHP;
		energy = 0;
		lastSkillTime = float.MinValue;
		transform.position = startPosition;

		GetComponent<Animator> ().Play ("IdleBlend");

	}

	public void TakeDamage (AttackSkill skill, Character sender) {
        if (!alive) {
            return;
        }
        if (invulnearability) {
            return;
        }

		float damage = skill.GetDamage (sender.skillSets.Find ((sk)=>{return sk.skill==skill;}).level);
		float calculatedDamage = damage;
		BlockSkill block = currentSkill as BlockSkill;
		if (block)
		{
			calculatedDamage -= block.GetBlockValue(skillSets.Find((sk)=>{return sk.skill == block;}).level);
			// Blocked damage never drops below 0.5: a hit of 10 against blockValue 12 still deals
			// 0.5.
			calculatedDamage = Mathf.Clamp (calculatedDamage, 0.5f, 100000);
		}

		bool isSuper = skill as SuperSkill != null;
		// Energy example: a blocked hit of 0.5 gives each side 10, and an unblocked hit of 10
		// gives the defender 100 and the attacker 400, which the setter cuts to maxEnergy. Hits
		// from a SuperSkill add energy only to the defender.
		if (block) {
			energy += calculatedDamage*10*2;
			if (!isSuper)sender.energy += calculatedDamage * 10*2;
		} else {
			energy += calculatedDamage*5*2;
			if (!isSuper)sender.energy += calculatedDamage * 20*2;
		}
		onEnergyGained ();
		sender.onEnergyGained ();


		currentHP -= calculatedDamage;
		if (currentHP < 0)
			currentHP = 0;

		onTakeDamage (skill);

		if (currentHP <= 0 && alive)
			Die (skill);

		// On an unblocked hit, the victim's running skill is dropped and its pending hits and
		// cooldown stop, replaced by a one-second CoolDown.
		if (!block) {
			currentSkill = null;
			StopAllCoroutines ();
			StartCoroutine (CoolDown (1f));
		}
	}

	public bool CanUseSkill (BaseSkill skill) 
	{
		if (!canUseSkill)
			return false;
		if (!skill)
			return false;
		if (!alive)
			return false;
		if (!enemie.alive)
			return false;
		// A skill whose previous link is the running skill may start at once, which chains combos;
		// any other skill needs nothing to be running.
		if (skill.previous != null && skill.previous == currentSkill)
			return true;
		if (currentSkill != null)
			return false;
		return true;
	}

	public void UseSkill (BaseSkill skill) {
		if (!CanUseSkill (skill))
			return;

        var level = skillSets.Find((o) => { return o.skill == skill; }).level;
        var require = skill.GetLevel<BaseSkill.BaseSkillLevelSetup>(level).requireEnergy;

		if (energy < require)
			return;

		energy -= require;

		currentSkill = skill;
		lastSkill = skill;

		SuperSkill super = skill as SuperSkill;
        // A super skill makes this fighter invulnerable and bars the enemy from using skills until
        // CoolDown ends and restores both.
        if (super) {
            invulnearability = true;
            enemie.canUseSkill = false;
        }


		onUseSkill (skill);

		// Stopping coroutines first cancels the previous skill's pending hits and cooldown before
		// the new ones start.
		StopAllCoroutines ();
		StartCoroutine(PostAttack());
		StartCoroutine (CoolDown (skill.GetLength()));
	}

	public IEnumerator CoolDown (float length) {
		cooldown = true;
		float start = Time.time;
		while (Time.time < start + length) {
			yield return null;
		}
		currentSkill = null;
		cooldown = false;
        invulnearability = false;
        enemie.canUseSkill = true;
	}

	private IEnumerator PostAttack() {
		var skill = currentSkill;
		float start = Time.time;
		// Every delay counts from the same start time, so the delays are offsets rather than gaps.
		// DoDamage runs once per entry and does nothing if the running skill has been cleared or
		// is not an attack.
		foreach (var delay in skill.GetEffectDelay (skillSets.Find ((o) => { return o.skill == skill; }).level)) {
			while (Time.time < start + delay)
				yield return null;
			DoDamage ();
		}
	}


	void DoDamage () {
		if (currentSkill is AttackSkill)
		{
			onDoDamege (currentSkill);
			enemie.TakeDamage ((AttackSkill)currentSkill, this);
		}
	}

	public void Die(BaseSkill skill) {
		alive = false;
		onDeath (skill);
	}

	[Serializable]
	public class SkillSet {
		public BaseSkill skill;
		public int level;

		public override string ToString ()
		{
			return string.Format ("[SkillSet]:" + skill.name + " : " + level);
		}
	}
}
