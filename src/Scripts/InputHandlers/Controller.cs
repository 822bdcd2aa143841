/*
 * Maps player input to the player's Character. Swipes from the SwipeDetector are looked up in the
 * swipes bindings and passed to ch.UseSkill, and Block uses the assigned block skill. Instance is
 * found in the scene on first use. lastTimeUsedSkill is updated to the current time whenever the
 * player's character uses a skill.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class Controller : MonoBehaviour
{
	static Controller _instance;

	public SwipeDetector swiper;
	public Character ch;

	[Serializable]
	public class SwipeBind
	{
		public SwipeDetector.SwipeDirection dir;
		public BaseSkill skill;
	}

	public SwipeBind[] swipes;

	public BaseSkill block;
	
	public static float lastTimeUsedSkill;

	public static Controller Instance
	{
		get
		{
			if( !_instance )
			{
				_instance = FindObjectOfType< Controller >();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Swaps the skill bound to a direction and returns the old one so the caller can restore it.
	/// First throws InvalidOperationException if no binding has that direction.
	/// </summary>
	public BaseSkill SetSwipeBind( SwipeDetector.SwipeDirection dir, BaseSkill replacement )
	{
		var bind = swipes.First( obj => obj.dir == dir );

		var original = bind.skill;
		bind.skill = replacement;

		return original;
	}

	/// <summary>
	/// These properties read by array position, not by each binding's dir field, so swipes must be
	/// ordered up, down, right, left.
	/// </summary>
	public SwipeBind swipeUp
	{
		get
		{
			return swipes[0];
		}
	}
	public SwipeBind swipeDown
	{
		get
		{
			return swipes[1];
		}
	}
	public SwipeBind swipeRight
	{
		get
		{
			return swipes[2];
		}
	}
	public SwipeBind swipeLeft
	{
		get
		{
			return swipes[3];
		}
	}

	void Start()
	{
		swiper.onSwipe += OnSwipe;
		ch.onUseSkill += ( BaseSkill skill ) => lastTimeUsedSkill = Time.time;
	}

	void Update()
	{
		// With the P key, the enemy takes damage from a random loaded attack skill, with this
		// character as the source.
		if( Input.GetKeyDown( KeyCode.P ) )
		{
			var skills = SkillList.GetAttackSkills();

			// Integer Random.Range excludes the upper bound, so the index is always valid while
			// the list is non-empty.
			var rand = skills[UnityEngine.Random.Range( 0, skills.Count )];

			ch.enemie.TakeDamage( rand, ch );
		}
	}

	void OnSwipe( SwipeDetector.SwipeDirection dir )
	{
		if( dir == SwipeDetector.SwipeDirection.up )
		{
			UseSkill( swipeUp.skill );
		}
		if( dir == SwipeDetector.SwipeDirection.right )
		{
			UseSkill( swipeRight.skill );
		}
		if( dir == SwipeDetector.SwipeDirection.left )
		{
			UseSkill( swipeLeft.skill );
		}
		if( dir == SwipeDetector.SwipeDirection.down )
		{
			UseSkill( swipeDown.skill );
		}
	}

	public void Block()
	{
		UseSkill( block );
	}

	public void UseSkill( BaseSkill skill )
	{
		ch.UseSkill( skill );
	}
}
