/*
 * Runs a scripted finishing move between two fighters. A downward swipe, the editor key 1, or a
 * call to SufferFatallity starts the BeginFat coroutine for the player or their enemy, but only if
 * that character can use the fatality skill. The coroutine gives the victim 0.36 s to switch to a
 * block, then either fails the attack or lands it, plays the victim's animation and schedules the
 * hits through DealHits. After the skill's length and a fixed pause it frees both characters,
 * resets positions and clears currentFatallity, which keeps a second finisher from starting while
 * one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FatallityBehaviour : MonoBehaviour
{
	public Animator me;
	public Animator other;
	public UnityEvent onBegin, onTakeDown, onEnd;
	public SwipeDetector SwipeDetector;
	/// <summary>
	/// Set while a finisher coroutine runs; Fatallity and SufferFatallity return early while it is
	/// non-null.
	/// </summary>
	Coroutine currentFatallity;

	public bool waitingRight { get; private set; }
	public bool waitingLeft { get; private set; }

	void Start()
	{
	}

	void OnEnable()
	{
		SwipeDetector.onSwipe += OnSwipe;
	}
	void OnDisable()
	{
		SwipeDetector.onSwipe -= OnSwipe;
	}
	void OnSwipe( SwipeDetector.SwipeDirection SwipeDirection )
	{
		if( SwipeDirection == SwipeDetector.SwipeDirection.down )
		{
			Fatallity();
		}
	}

	public void Fatallity()
	{
		var ch = Controller.Instance.ch;
		
		if( currentFatallity != null ) return;

		if( ch.CanUseSkill( SkillList.GetFatallity() ) ) 
		{
			currentFatallity = StartCoroutine( BeginFat( ch ) );
		}
	}
	
	public void SufferFatallity()
	{
		var ch = Controller.Instance.ch.enemie;

		if( currentFatallity != null )
			return;

		// The check is made against the enemy, so this path lets the AI start a finisher aimed at
		// the player.
		if( ch.CanUseSkill( SkillList.GetFatallity() ) )
		{
			currentFatallity = StartCoroutine( BeginFat( ch ) );
		}
	}

	IEnumerator BeginFat( Character sender )
	{
		FatallitySkill skill = SkillList.GetFatallity();

		Animator attacker = sender.GetComponent< Animator >();
		Animator victim = sender.enemie.GetComponent< Animator >();

		sender.currentSkill = skill;
		attacker.SetTrigger( "Attack_Begin" );

		float start = Time.time;

		float length = 0.36f;
		float end = start + length;
		bool blocked = false;

		onBegin.Invoke();

		// Block window: if the victim's current skill is a BlockSkill on any frame in it, the
		// attempt counts as blocked, even if the block ends before the window closes.
		while( Time.time < end )
		{
			if( sender.enemie.currentSkill is BlockSkill )
			{
				blocked = true;
			}

			yield return null;
		}

		// If the attack was not blocked but the sender's current skill changed during the window,
		// neither branch fires, yet the wait and cleanup below still run.
		if( blocked )
		{
			attacker.SetTrigger( "Attack_Failed" );
		}
		else if( sender.currentSkill == skill )
		{
			sender.invulnearability = true;
			sender.enemie.canUseSkill = false;

			attacker.SetTrigger( "Attack_Success" );
			
			// Predicted damage is the skill's damage at the sender's level times three. It only
			// chooses the victim's animation and changes no HP here. For example, level damage 20
			// gives 60, so a victim with 60 HP or less plays Victim_Dead.
			var damage = skill.GetDamage( sender.skillSets.Find( sk => sk.skill == skill ).level ) * 3;
			var diesNow = sender.enemie.currentHP - damage <= 0;

			if( diesNow )
			{
				victim.SetTrigger( "Victim_Dead" );
				Debug.Log( victim.name + " Victim_Dead" );
			}
			else
			{
				victim.SetTrigger( "Victim_Success" );
				Debug.Log( victim.name + " Victim_Success" );
			}

			onTakeDown.Invoke();
			// This is not yielded, so the hits land while the wait below is running.
			StartCoroutine( DealHits( sender, skill ) );
		}

		if( !blocked )
		{
			yield return StartCoroutine( WaitForNormalState( sender, attacker ) );
		}

		// When blocked, the wait is skipped and only about 0.36 s has passed, so the victim is
		// snapped back to IdleBlend. After a take-down this depends on the skill's length.
		if( ( Time.time - start ) < 2 )
		{
			victim.Play( "IdleBlend" );
		}


		yield return new WaitForSeconds( 0.85f );

		// Cleanup goes through the me and other animators rather than the sender, so both fighters
		// are released whichever side started.
		me.GetComponent< Character >().canUseSkill = true;
		other.GetComponent< Character >().canUseSkill = true;

		me.GetComponent< Character >().currentSkill = null;
		other.GetComponent< Character >().currentSkill = null;

		var chs = FindObjectsOfType< CharacterPositionHandler >();

		foreach( CharacterPositionHandler c in chs )
		{
			c.ResetPosition();
		}
		
		attacker.Play( "IdleBlend" );
		victim.Play( "IdleBlend" );
		onEnd.Invoke();

		// Cleared only after the full sequence, including the 0.85 s pause, so no new finisher can
		// start earlier.
		currentFatallity = null;

		sender.invulnearability = false;
	}

	void Update()
	{
		if( Application.isEditor )
		{
			if( Input.GetKeyDown( KeyCode.Alpha1 ) )
			{
				Fatallity();
			}
		}
	}

	/// <summary>
	/// For each delay the skill gives at the sender's level, waits until that many seconds after
	/// this coroutine began and then sends DoDamage to the sender. The delays all count from one
	/// start, so 0.2, 0.5 and 0.9 give hits at those offsets and do not add up.
	/// </summary>
	IEnumerator DealHits( Character sender, FatallitySkill skill )
	{
		float start = Time.time;
		foreach( float delay in skill.GetEffectDelay( sender.skillSets.Find( sk => sk.skill == skill ).level ) )
		{
			while( Time.time < start + delay )
			{
				yield return null;
			}
			sender.SendMessage( "DoDamage" );
		}
	}

	/// <summary>
	/// Polls each frame until the fatality skill's GetLength seconds have passed since the call.
	/// </summary>
	IEnumerator WaitForNormalState( Character ch, Animator an )
	{
		float start = Time.time;
		float end = start + SkillList.GetFatallity().GetLength();

		while( Time.time < end )
		{
			yield return null;
		}
	}
}
