/*
 * Resets all static game state to a new game and gives tests a small set of commands for driving
 * it. Fresh clears saved progress and puts fighters, mission, round counters, time and flags back
 * to a known start, and Open then starts a scene through Host. Run and Until drive that scene by
 * text commands and by frames. Pair builds two bare fighters aimed at each other, so rule tests
 * can call Character methods without a scene. Parallel runs are turned off because every test
 * reads and writes the same static state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a new game: no saved progress, the first fight's tutorial done, normal time.</summary>
public static class Game
{
	public static void Fresh()
	{
		Debug.print = false;
		PlayerPrefs.DeleteAll();
		Tutorial.Tutorial.isFirstFight = false;
		RoundManager.ResetValues();
		Time.timeScale = 1f;
		GameOver.canPause = true;
		UISkillButton.canHoldSkills = UISkillButton.canDefaultSkills = true;
		// Purchases then never call their success action until a test sets paid.
		UnityEngine.Purchasing.Store.paid = false;
		// Texts and number formats then read the same on any machine.
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		foreach (var info in Player.GetFightersInfo())
			foreach (var set in info.SkillSets) set.level = 0;
		Player.currentFighter = Player.GetAlexey_Polpudnikov();
		Player.currentEnemie = Player.GetEvgeny_Erokhin();
		Player.currentMission = MissionList.GetPreDefined()[0];
		Player.currentMissionStageNum = 0;
	}

	public static void Open(string scene)
	{
		Fresh();
		Host.Start(scene);
	}

	public static void Run(params string[] commands)
	{
		// Host.Do answers an empty string on success and a message such as "no active button
		// StartButton" otherwise, so any refused command fails the test here.
		foreach (var c in commands) Assert.Equal("", Host.Do(c));
	}

	/// <summary>Runs frames until the condition holds, for at most that much real time.</summary>
	public static void Until(System.Func<bool> condition, float seconds = 5f)
	{
		// The deadline uses unscaled time, so a slowed time scale does not stretch it.
		for (float end = Time.unscaledTime + seconds; !condition() && Time.unscaledTime < end;) Engine.Frame();
		Assert.True(condition());
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	public static bool Active(string name) { return GameObject.Find(name) != null; }
	public static Character Me { get { return Controller.Instance.ch; } }

	public static AttackSkill Attack(float damage, float delay = 0.2f, float length = 0.5f)
	{
		return new AttackSkill { name = "Attack", effectDelay = new[] { delay }, length = length,
			levelsSetup = new[] { new AttackSkill.AttackSkillLevelSetup { speed = 1f, damage = damage } } };
	}

	public static BlockSkill Block(float value)
	{
		return new BlockSkill { name = "Block", length = 0.5f, levelsSetup = new[] { new BlockSkill.BlockSkillLevelSetup { speed = 1f, blockValue = value } } };
	}

	/// <summary>Two fighters facing each other with the given skills at level 0 and 10 hit points.</summary>
	public static Character[] Pair(params BaseSkill[] skills)
	{
		var pair = new[] { Fighter("A", skills), Fighter("B", skills) };
		pair[0].enemie = pair[1];
		pair[1].enemie = pair[0];
		return pair;
	}

	static Character Fighter(string name, BaseSkill[] skills)
	{
		var go = new GameObject(name);
		// Components added to an inactive object get Awake and OnEnable only on activation, so
		// maxHP and skillSets are already set when Character starts.
		go.SetActive(false);
		go.AddComponent<Animator>();
		var ch = go.AddComponent<Character>();
		ch.maxHP = 10f;
		ch.skillSets = skills.Select(s => new Character.SkillSet { skill = s }).ToList();
		go.SetActive(true);
		return ch;
	}
}
