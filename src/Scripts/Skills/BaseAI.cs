/*
 * Enemy fighter logic, run each frame while the opponent is alive. It blocks during the opponent's
 * finisher and taunts after a quiet spell without being hit. Within attack range it blocks the
 * opponent's attacks or attacks itself. Attack and block delays shrink, and the taunt interval
 * grows, as Player.currentEnemieStrength goes from 0 to 1. An attack may instead start a finisher
 * through FatallityBehaviour.SufferFatallity, or fire the super attack when energy is full.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAI : MonoBehaviour
{
	const float MIN_attackDelay = 2;
	const float MAX_attackDelay = 6;
	const float MIN_blockDelay = 1;
	const float MAX_blockDelay = 5;
	const float MIN_tauntDelta = 5;
	const float MAX_tauntDelta = 30;

	public AnimationCurve skillCurve;

	public float attackDelay
	{
		get
		{
			// Lerp clamps strength to 0..1: strength 0 gives 6 s between attacks, 0.5 gives 4 s
			// and 1 gives 2 s.
			return Mathf.Lerp( MAX_attackDelay, MIN_attackDelay, Player.currentEnemieStrength ); // min max attack
		}
	}
	/// <summary>
	/// The attack delay actually in use. It starts at 0 and is recalculated after each attack.
	/// </summary>
	float currAttackDelay;

	public float blockDelay
	{
		get
		{
			return Mathf.Lerp( MAX_blockDelay, MIN_blockDelay, Player.currentEnemieStrength ); // min max block
		}
	}

	public float tauntDelta
	{
		get
		{
			// Strength 0 allows a taunt after 5 s without being hit; strength 1 waits 30 s.
			return Mathf.Lerp( MIN_tauntDelta, MAX_tauntDelta, Player.currentEnemieStrength );
		}
	}

	public Character ch;
	CharacterAnimation chAnim;

	float lastTimeAttacked;
	float lastTimeBlocked;
	
	[Range( 0, 1 )]
	public float fatallityChancePercentage;

	List<AttackSkill> attackSkills;
	List<SuperSkill> superSkills;
	FatallitySkill fatal;
	AttackSkill tauntSkill;

	float lastTimeHit;
	FatallityBehaviour fBeh;

	void Start()
	{
		fBeh = FindObjectOfType< FatallityBehaviour >();
		chAnim = GetComponent< CharacterAnimation >();

		attackSkills = new List<AttackSkill>();
		superSkills = new List< SuperSkill >();

		// The taunt is found by its asset name; tauntSkill is null if no attack skill has that
		// name.
		tauntSkill = SkillList.GetAttackSkills().Find( o => o.name == "Taunt" );

		// Sorts this character's skills into supers, the fatality and plain attacks, skipping
		// non-attack skills and those marked onlyHuman.
		foreach( var skillSet in ch.skillSets )
		{
			var sk = skillSet.skill as AttackSkill;
			var ss = skillSet.skill as SuperSkill;
			var skFatal = skillSet.skill as FatallitySkill;

			if( sk )
			{
				if( !sk.onlyHuman )
				{
					if( ss )
					{
						superSkills.Add( ss );
					}
					else if( skFatal )
					{
						fatal = skFatal;
					}
					else
					{
						attackSkills.Add( sk );
					}
				}
			}
		}

		// The one-second offset holds back the first attack, block and taunt after start.
		lastTimeAttacked = Time.time + 1;
		lastTimeBlocked = Time.time + 1;
		lastTimeHit = Time.time + 1;
	}

	void OnEnable()
	{
		ch.onTakeDamage += OnTakeDamage;
	}

	void OnDisable()
	{
		ch.onTakeDamage -= OnTakeDamage;
	}

	void OnTakeDamage( BaseSkill skill )
	{
		lastTimeHit = Time.time;
	}

	void UpdateAttackDelay()
	{
		// skillCurve, evaluated at 0.3 times game time, scales the delay. At 10 s the curve is
		// read at 3; a value of 0.5 there turns a 4 s delay into 2 s.
		currAttackDelay = attackDelay * skillCurve.Evaluate(Time.time * 0.3f);
	}

	void Update()
	{
		if( !ch.enemie.alive ) return;

		float dist = Vector3.Distance( transform.position, ch.enemie.transform.position );

		// The opponent has both last and current skill set to the fatality, so a finisher is under
		// way; blocking now is what makes it fail.
		if( ch.enemie.lastSkill == SkillList.GetFatallity() && ch.enemie.currentSkill == SkillList.GetFatallity() )
		{
			Block();
		}
		else
		{
			// Taunts only when unhit for tauntDelta seconds, not twice in a row, and when usable.
			// The attack and block timers are also reset so neither follows at once.
			if (Time.time > lastTimeHit + tauntDelta && ch.lastSkill != tauntSkill && ch.CanUseSkill(tauntSkill))
			{
				lastTimeHit = Time.time;

				Animator anim = this.GetComponent<Animator>();
				anim.SetFloat("RandomSeed", Random.value);

				ch.UseSkill(tauntSkill);

				lastTimeAttacked = Time.time;
				lastTimeBlocked = Time.time;
			}
			else
			{
				if ( dist < Character.distanceToAttack )
				{
					// The opponent is using a skill other than a block, so this fighter blocks;
					// otherwise it attacks.
					if( ch.enemie.currentSkill != null &&  !( ch.enemie.currentSkill is BlockSkill ) )
					{
						Block();
					}
					else
					{
						Attack();
					}
				}
			}
		}

	}

	void Block()
	{
		if( Time.time > lastTimeBlocked + blockDelay )
		{
			lastTimeBlocked = Time.time;
			ch.UseSkill( SkillList.GetBlock() );
		}
	}

	void Attack()
	{
		// Usability is checked against the first plain attack skill only, so attackSkills needs at
		// least one entry.
		if( Time.time > lastTimeAttacked + currAttackDelay && ch.CanUseSkill( attackSkills[0] ) )
		{
			UpdateAttackDelay();

			lastTimeAttacked = Time.time;

			var rand = UnityEngine.Random.value;

			// The chance is a 0..1 fraction: 0.2 starts a finisher on about a fifth of attack
			// attempts, unless the last skill was already the fatality.
			if( ch.lastSkill != SkillList.GetFatallity() && fatallityChancePercentage > rand )
			{
				fBeh.SufferFatallity();
			}
			else
			{
				// float.Epsilon is tiny, so this is effectively energy at or above maxEnergy;
				// energy is then emptied.
				if( ch.energy >= ch.maxEnergy - float.Epsilon )
				{
					ch.UseSkill( Player.currentEnemie.SuperAttack );
					ch.energy = 0;
				}
				else
				{
					// The upper bound is exclusive, so any plain attack skill can be chosen.
					int index = Random.Range( 0, attackSkills.Count );
					ch.UseSkill( attackSkills[index] );
				}
			}
		}
	}
}
