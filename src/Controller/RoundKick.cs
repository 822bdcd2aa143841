/*
 * At 60 energy, once no skill runs, binds a random replacer to a random swipe direction, shows
 * related objects and slows time until any skill is used. It then takes 60 energy and restores
 * binding, time scale and pausing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class RoundKick : MonoBehaviour
{
	public BaseSkill[] replacers;
	public GameObject[] related;
	public Character character;

	void Start()
	{
		if( !character )
		{
			character = Controller.Instance.ch;
		}

		character.onUseSkill += OnUseSkill;
		character.onEnergyGained += OnEnergyGained;

		foreach( var g in related )
		{
			g.SetActive( false );
		}
	}

	void OnEnergyGained()
	{
		// waiting stops a later gain from starting another round before this one ends.
		if( character.energy >= 60 && !waiting )
		{
			waiting = true;
			StartCoroutine( WaitForRandomSwipe() );
		}
	}

	bool swiped;
	bool waiting;

	void OnUseSkill( BaseSkill obj )
	{
		if( !swiped )
		{
			swiped = true;
		}
	}

	IEnumerator WaitForRandomSwipe()
	{
		var dir = ( SwipeDetector.SwipeDirection )UnityEngine.Random.Range( 0, 4 );

		yield return StartCoroutine( WaitForSwipe( dir ) );
	}

	IEnumerator WaitForSwipe( SwipeDetector.SwipeDirection dir )
	{
		while( character.currentSkill )
		{
			yield return null;
		}

		swiped = false;

		foreach( var g in related )
		{
			g.SetActive( true );
		}

		var original = Controller.Instance.SetSwipeBind( dir, replacers[UnityEngine.Random.Range(0, replacers.Length)] );

		while( !swiped )
		{
			GameOver.canPause = false;

			// Each frame moves the scale halfway to 0.1: from 1 it goes to 0.55, then to 0.325.
			Time.timeScale = Mathf.Lerp( Time.timeScale, 0.1f, 0.5f );
			yield return null;
		}

		foreach( var g in related )
		{
			g.SetActive( false );
		}

		character.energy -= 60f;
		Controller.Instance.SetSwipeBind( dir, original );
		Time.timeScale = 1f;
		GameOver.canPause = true;
		waiting = false;
	}
}
