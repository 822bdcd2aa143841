/*
 * Checks game rules by calling game code directly. Skill purchases go through the skills screen
 * opened with chosen silver and gold. Combat rules use the bare fighters from Game.Pair and
 * advance time with Engine.Run. Saved data, mission lists and mission generation are read straight
 * from Player and MissionList after Fresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

public class SkillControllerTests
{
	/// <summary>
	/// Opens the skills screen on the named skill with the given money and returns that skill's
	/// set, so clicks on UpgradeSkill act on it.
	/// </summary>
	static Character.SkillSet OpenSkill(string skill, int silver, int gold)
	{
		Open("Loading");
		Silver.currentValue = silver;
		Gold.currentValue = gold;
		Run("click SkillsButton", "click Skill_" + skill);
		return Player.GetCurrentFighterSkillSets().Find(s => s.skill.name == skill);
	}

	[Fact]
	public void BuyPaysTheNextLevelRaisesItSavesAndTellsTheScreen()
	{
		var set = OpenSkill("Punch_Strong", 1000, 100);
		var bought = new List<Character.SkillSet>();
		SkillController.Instance.onBuySkill += bought.Add;
		Run("click UpgradeSkill", "click UpgradeSkill");
		Assert.Equal(2, set.level);
		// Level 1 costs 150 silver and no gold, and level 2 costs 300 silver and 10 gold, leaving
		// 550 and 90.
		Assert.Equal(1000 - 150 - 300, Silver.currentValue);
		Assert.Equal(100 - 10, Gold.currentValue);
		Assert.Equal(new[] { set, set }, bought);
		Assert.Equal("2", PlayerPrefs.GetInt("_cachedFightersInfos[0].SkillSets[" + Player.GetCurrentFighterSkillSets().IndexOf(set) + "].level").ToString());
	}

	[Theory]
	[InlineData(99, 100, false)]
	[InlineData(1000, 4, true)]
	public void TooLittleSilverOrGoldIsRefusedAndChangesNothing(int silver, int gold, bool goldShort)
	{
		var set = OpenSkill("Punch_1", silver, gold);
		var failures = new List<bool>();
		SkillController.Instance.onFailedToBuy += failures.Add;
		Run("click UpgradeSkill", "click UpgradeSkill");
		// With 99 silver both clicks fail for silver, giving two false reports. With 4 gold the
		// first click buys level 1 for 100 silver and the second fails for gold, giving one true.
		Assert.Equal(new[] { goldShort, goldShort }.Take(goldShort ? 1 : 2), failures);
		Assert.Equal(goldShort ? 1 : 0, set.level);
		Assert.Equal(goldShort ? 1000 - 100 : 99, Silver.currentValue);
		Assert.Equal(gold, Gold.currentValue);
	}

	[Fact]
	public void TheLastLevelIsNotBoughtFurther()
	{
		var set = OpenSkill("Taunt", 1000, 100);
		Run("click UpgradeSkill");
		// Taunt has no next level, so the click buys nothing and no silver price is shown.
		Assert.Equal(0, set.level);
		Assert.Equal(1000, Silver.currentValue);
		Assert.Equal("", Text("SkillSilverPrice"));
	}
}

public class CharacterTests
{
	[Fact]
	public void ABlockReducesDamageButNeverUnderHalfAPoint()
	{
		Fresh();
		var block = Block(0.3f);
		AttackSkill strong = Attack(1f), weak = Attack(0.5f);
		var c = Pair(block, strong, weak);
		c[1].currentSkill = block;
		c[1].TakeDamage(strong, c[0]);
		// A hit of 1 against a block of 0.3 costs 0.7.
		Assert.Equal(10f - 0.7f, c[1].currentHP, 3);
		c[1].TakeDamage(weak, c[0]);
		// A hit of 0.5 against the same block still costs the full 0.5, not 0.2.
		Assert.Equal(10f - 0.7f - 0.5f, c[1].currentHP, 3);
	}

	[Fact]
	public void BothSidesGainEnergyFromAHitButASuperGivesTheAttackerNone()
	{
		Fresh();
		var block = Block(0.5f);
		AttackSkill one = Attack(1f), oneAndHalf = Attack(1.5f);
		var super = new SuperSkill { levelsSetup = one.levelsSetup };
		var c = Pair(block, one, oneAndHalf, super);
		c[1].TakeDamage(one, c[0]);
		// An unblocked hit of 1 gives the attacker 40 energy and the target 10; the blocked 1.5
		// then adds 20 to each, and the super adds 10 to the target only.
		Assert.Equal(new[] { 40f, 10f }, new[] { c[0].energy, c[1].energy });
		c[1].currentSkill = block;
		c[1].TakeDamage(oneAndHalf, c[0]);
		Assert.Equal(new[] { 60f, 30f }, new[] { c[0].energy, c[1].energy });
		c[1].currentSkill = null;
		c[1].TakeDamage(super, c[0]);
		Assert.Equal(new[] { 60f, 40f }, new[] { c[0].energy, c[1].energy });
	}

	[Fact]
	public void DeathIsRaisedOnceAndAnInvulnerableFighterTakesNoDamage()
	{
		Fresh();
		var hit = Attack(4f);
		var c = Pair(hit);
		int deaths = 0;
		c[1].onDeath += s => deaths++;
		c[1].invulnearability = true;
		c[1].TakeDamage(hit, c[0]);
		Assert.Equal(10f, c[1].currentHP);
		c[1].invulnearability = false;
		// Four hits of 4 would take 16 from 10 hit points; HP stops at zero and death is reported
		// once.
		for (int i = 0; i < 4; i++) c[1].TakeDamage(hit, c[0]);
		Assert.Equal(1, deaths);
		Assert.Equal(0f, c[1].currentHP);
		Assert.False(c[1].alive);
	}

	[Fact]
	public void CanUseSkillWaitsForTheCooldownAllowsTheNextOfACombo()
	{
		Fresh();
		var first = Attack(0.1f, 0.2f, 0.5f);
		var next = Attack(0.1f);
		next.previous = first;
		var other = Attack(0.1f);
		var c = Pair(first, next, other);
		c[0].UseSkill(first);
		// Right after the first attack an unrelated skill must wait for it to finish, but the
		// combo's next step is allowed at once.
		Assert.False(c[0].CanUseSkill(other));
		Assert.True(c[0].CanUseSkill(next));
		Engine.Run(0.6f);
		// 0.6 seconds passes the first attack's length of 0.5; after that, canUseSkill set false
		// and a dead enemy each block skills.
		Assert.True(c[0].CanUseSkill(other));
		c[0].canUseSkill = false;
		Assert.False(c[0].CanUseSkill(other));
		c[0].canUseSkill = true;
		c[1].Die(other);
		Assert.False(c[0].CanUseSkill(other));
	}

	[Fact]
	public void AnAttackLandsAfterItsEffectDelayAndAHitTakenCancelsIt()
	{
		Fresh();
		var slow = Attack(1f, 0.4f, 0.8f);
		var quick = Attack(0.5f, 0.1f, 0.3f);
		var c = Pair(slow, quick);
		c[0].UseSkill(slow);
		// At 0.3 seconds the 0.4 effect delay has not passed; at 0.5 it has, and 1 damage lands.
		Engine.Run(0.3f);
		Assert.Equal(10f, c[1].currentHP);
		Engine.Run(0.2f);
		Assert.Equal(9f, c[1].currentHP);
		Engine.Run(0.5f);
		// Both attack together: the quick one lands at 0.1 and takes 0.5 from c[0], whose slow
		// attack is cancelled, so c[1] stays at 9.
		c[0].UseSkill(slow);
		c[1].UseSkill(quick);
		Engine.Run(1f);
		Assert.Equal(9.5f, c[0].currentHP);
		Assert.Equal(9f, c[1].currentHP);
	}
}

public class TakedownTests
{
	[Fact]
	public void ATakedownDealsItsThreeHitsAndABlockStopsIt()
	{
		// With the enemy's AI off, a swipe down starts a takedown whose three hits all come from
		// the fatality skill, and the enemy's animator marks it as a victim.
		Open("test");
		Me.enemie.GetComponent<BaseAI>().enabled = false;
		var fatal = SkillList.GetFatallity();
		var hits = new List<BaseSkill>();
		Me.onDoDamege += hits.Add;
		Run("swipe down", "wait 2");
		Assert.Equal(new[] { fatal, fatal, fatal }, hits);
		Assert.Equal(10f - 3 * fatal.GetDamage(0), Me.enemie.currentHP, 3);
		Assert.True(Me.enemie.GetComponent<Animator>().GetBool("Victim_Success"));

		// Once the enemy is blocking, a second swipe down adds no hits and the player's animator
		// shows the failed attack.
		Run("wait 2");
		Me.enemie.UseSkill(SkillList.GetBlock());
		Assert.Same(SkillList.GetBlock(), Me.enemie.currentSkill);
		Run("swipe down", "wait 2");
		Assert.Equal(3, hits.Count);
		Assert.True(Me.GetComponent<Animator>().GetBool("Attack_Failed"));
	}
}

public class DataTests
{
	[Fact]
	public void EveryFighterHasEverySkillAndTheAssetsResolveToTheListedInstances()
	{
		Fresh();
		foreach (var info in Player.GetFightersInfo())
		{
			Assert.Equal(SkillList.GetAll().Count, info.SkillSets.Count);
			Assert.Contains(info.Fighter.SuperAttack, SkillList.GetSuperSkills());
		}
		foreach (var m in MissionList.GetPreDefined())
			foreach (var stage in m.stages)
			{
				Assert.Same(m, stage.mission);
				Assert.Contains(stage.enemie, FighterList.GetAll());
			}
	}

	[Fact]
	public void SkillLevelsSurviveSaveAndAFreshLoad()
	{
		Fresh();
		Player.GetCurrentFighterSkillSets().Find(s => s.skill.name == "Kick_2").level = 2;
		Player.Save();
		int fighters = FighterList.GetAll().Count, me = Player.GetFightersInfo().FindIndex(f => f.Fighter == Player.currentFighter);
		// The saved data is then spoiled: one saved skill gets a name not in the skill list, and
		// an extra fighter with an unknown name is added to the count.
		PlayerPrefs.SetString("_cachedFightersInfos[" + me + "].SkillSets[0].skill.name", "Removed_Skill");
		PlayerPrefs.SetInt("_cachedFightersInfos.Count", fighters + 1);
		PlayerPrefs.SetString("_cachedFightersInfos[" + fighters + "].fighterName", "Fighter_Removed");
		// Clearing Player's private _inited flag makes the next call load again from PlayerPrefs.
		typeof(Player).GetField("_inited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		var loaded = Player.GetCurrentFighterSkillSets();
		// The load keeps the saved level, still ends with one set per listed skill, and leaves out
		// the unknown fighter.
		Assert.Equal(2, loaded.Find(s => s.skill.name == "Kick_2").level);
		Assert.Equal(SkillList.GetAll().Count, loaded.Count);
		Assert.Equal(fighters, Player.GetFightersInfo().Count);
	}

	[Fact]
	public void AvailableMissionsAreAtMostThreeByGoldWithoutCompletedOnes()
	{
		Fresh();
		var all = MissionList.GetPreDefined();
		Assert.Equal(all.OrderBy(m => m.rewardGold), all);
		Assert.Equal(all.Take(3), MissionList.GetAvailableMissions());
		// With stages 0 and 1 of the first mission completed, it drops out and the next three move
		// up.
		all[0].Complete(0);
		all[0].Complete(1);
		Assert.Equal(all.Skip(1).Take(3), MissionList.GetAvailableMissions());
	}

	[Fact]
	public void AStagePaysItsShareAndItsEnemyIsNeverThePlayer()
	{
		Fresh();
		var stage = MissionList.GetPreDefined()[1].stages[0];
		// The stage's silver is the mission's silver divided by its stage count, and its gold is
		// the mission's gold divided by 3.
		Assert.Equal(stage.mission.rewardSilver / stage.mission.stages.Count, stage.rewardSilver);
		Assert.Equal(stage.mission.rewardGold / 3, stage.rewardGold);
		// When the player fights as the stage's enemy, GetEnemie gives the next fighter in the
		// list instead, wrapping from the last to the first.
		Player.currentFighter = stage.enemie;
		var fighters = FighterList.GetAll();
		Assert.Same(fighters[(fighters.IndexOf(stage.enemie) + 1) % fighters.Count], stage.GetEnemie());
	}

	[Fact]
	public void MissionsAreGeneratedAtRandomOrFromJson()
	{
		Fresh();
		for (int i = 0; i < 20; i++)
		{
			var m = Mission.Generate(new[] { Mission.City.Ufa, Mission.City.Arsenev });
			Assert.Contains(m.city, new[] { Mission.City.Ufa, Mission.City.Arsenev });
			Assert.Equal(m.enemiesCount, m.stages.Count);
			Assert.Equal(m.stages.Count, m.stages.Select(s => s.enemie).Distinct().Count());
			Assert.DoesNotContain(Player.currentFighter, m.stages.Select(s => s.enemie));
		}
		// The JSON gives the city as a number and the enemy by name; the name resolves to the same
		// instance FighterList holds.
		var fromJson = Mission.GenerateFromString("{\"missionNameEN\":\"Night Cup\",\"city\":3,\"rewardGold\":7,\"stages\":[{\"enemie\":\"Fighter_Delta\"}]}");
		Assert.Equal("Night Cup", fromJson.missionName);
		Assert.Equal(Mission.City.Yakutsk, fromJson.city);
		Assert.Equal(7, fromJson.rewardGold);
		Assert.Same(FighterList.GetAll().Find(f => f.name == "Fighter_Delta"), fromJson.stages[0].enemie);
	}
}
