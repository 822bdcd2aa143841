/*
 * Drives whole scenes the way a player would, through text commands to Host and frames run by
 * waiting. Menu tests open Loading and walk its fighter browser, shop, skills, map and tournament
 * screens. Cutscene, round and fight tests start their scenes and check what appears, what the
 * fighters do and which scene follows. Most tests check both the text on screen and the static
 * values behind it, such as Silver, Gold, Energy and RoundManager. The last tests run the built
 * program as a child process, feeding commands on standard input and reading what it prints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class MenuTests
{
	[Fact]
	public void BrowsingShowsEachFighterAndALockedOneCantStart()
	{
		Open("Loading");
		Assert.Equal("Alexey Polpudnikov", Text("FighterName"));
		Assert.Equal("Weight: 84", Text("Weight"));
		Assert.Equal("1", Text("Level"));
		Run("click Next", "wait 0.5");
		Assert.Equal("Evgeny Erokhin", Text("FighterName"));
		Assert.Same(Player.GetEvgeny_Erokhin(), Player.currentFighter);
		Run("click Next", "wait 0.5");
		Assert.Equal("Oleg Dronov", Text("FighterName"));
		Assert.Same(Player.currentFighter.avatar, GameObject.Find("LeaderBoard").GetComponent<Image>().sprite);
		// The third fighter is locked, so its start button answers with a message instead of an
		// empty string.
		Assert.True(Active("StartLock"));
		Assert.Equal("no active button StartButton", Host.Do("click StartButton"));
	}

	[Fact]
	public void ALockedFighterIsBoughtWithGoldAndTooLittleGoldIsRefused()
	{
		Open("Loading");
		// Buying Gamma leaves 2 gold, and its card leaves the shop.
		Run("click ShopButton", "click FighterCard_Gamma", "wait 0.1");
		Assert.Equal("2", Text("GoldValue"));
		Assert.True(FighterList.GetAll().Find(f => f.name == "Fighter_Gamma").isAvailableToPlayer);
		Assert.False(Active("FighterCard_Gamma"));
		// Delta costs more than the 2 gold left, so it stays locked and the gold icon is shown
		// enlarged.
		Run("click FighterCard_Delta");
		Assert.Equal(2, Gold.currentValue);
		Assert.False(FighterList.GetAll().Find(f => f.name == "Fighter_Delta").isAvailableToPlayer);
		Assert.True(GameObject.Find("GoldIcon").transform.localScale.x > 1f);
	}

	[Fact]
	public void TheShopSellsEnergyAndSilverForGoldAndGoldPacksOnlyWhenPaid()
	{
		Open("Loading");
		Gold.currentValue = 20;
		Energy.Consume(50);
		var fade = GameObject.Find("Fade").GetComponent<Image>();
		Run("click ShopButton");
		// The fade rises over about a quarter second and is gone again after about 0.57 seconds.
		Assert.True(fade.color.a < 0.3f);
		Run("wait 0.2");
		Assert.True(fade.color.a > 0.3f);
		Run("wait 0.07");
		Assert.True(fade.color.a > 0.7f);
		Run("wait 0.3");
		Assert.Equal(0f, fade.color.a);
		Run("click EnergyPack_20", "click SilverPack_500", "click GoldPack_100");
		// Energy goes from 50 to 70 and silver from 300 to 800, both paid in gold, which falls
		// from 20 to 13; the unpaid gold pack adds nothing.
		Assert.Equal(new[] { "70", "800", "13" }, new[] { Text("EnergyValue"), Text("SilverValue"), Text("GoldValue") });
		Store.paid = true;
		// Once the store reports payment, the same pack adds 100 gold.
		Run("click GoldPack_100");
		Assert.Equal("113", Text("GoldValue"));
	}

	[Fact]
	public void SkillsAreShownBoughtAndRaiseTheFightersLevel()
	{
		Open("Loading");
		Silver.currentValue = 10000;
		Gold.currentValue = 1000;
		Run("click SkillsButton", "click Skill_Punch_Strong");
		Assert.Equal(new[] { "Strong punch", "Hold the button to strike harder", "150", "0" },
			new[] { Text("SkillName"), Text("SkillDescription"), Text("SkillSilverPrice"), Text("SkillGoldPrice") });
		Run("click UpgradeSkill");
		// The level label shows level plus one, so one upgrade reads x2, and 10000 - 150 leaves
		// 9850.
		Assert.Equal("x2", Text("Punch_Strong_Level"));
		Assert.Equal("9850", Text("SilverValue"));
		foreach (var skill in new[] { "Punch_Strong", "Punch_1", "Punch_2", "Punch_3", "Kick_1" })
			Run("click Skill_" + skill, "click UpgradeSkill", "click UpgradeSkill");
		// Two upgrades each on these five skills raise the fighter's level shown in the menu to 2.
		Assert.Equal("2", MenuController.Instance.Level.text);
		Silver.currentValue = 0;
		// With no silver the upgrade is refused, Kick_2 stays at x1 and the silver icon is shown
		// enlarged.
		Run("click Skill_Kick_2", "click UpgradeSkill");
		Assert.Equal("x1", Text("Kick_2_Level"));
		Assert.True(GameObject.Find("SilverIcon").transform.localScale.x > 1f);
	}

	[Fact]
	public void TheMapShowsAvailableMissionsAndACityOpensItsTournament()
	{
		Open("Loading");
		Run("click StartButton");
		Assert.Equal("Khabarovsk Tournament", Text("Khavarovsk/MapCityCard(Clone)/CityName"));
		Assert.True(Active("Yakutsk/MapCityCard(Clone)"));
		Assert.False(Active("Ufa/MapCityCard(Clone)"));
		Assert.False(GameObject.Find("Map/Yakutsk").GetComponent<Image>().enabled);
		Assert.True(GameObject.Find("Map/KomsomolskNaAmure").GetComponent<Image>().enabled);
		// Opening a city's card closes the map and fills the tournament screen with its first
		// stage: opponent, rewards, 0 of 3 stages and one card per enemy.
		Run("click Khavarovsk/MapCityCard(Clone)");
		Assert.False(Active("MapScreen"));
		Assert.Equal(new[] { "Evgeny Erokhin", "Khabarovsk Tournament", "300", "20", "Timur Ganiev", "0/3" },
			new[] { Text("Champion"), Text("Tournament"), Text("RewardSilver"), Text("RewardGold"), Text("Opponent"), Text("Stages") });
		Assert.Equal(3, Object.FindObjectsOfType<EnemieCard>().Length);
		// After stage 0 is completed the screen moves to the next opponent, shows 1/3 and keeps
		// two enemy cards.
		Player.currentMission.Complete(0);
		Run("click TournamentBack", "click Khavarovsk/MapCityCard(Clone)");
		Assert.Equal(new[] { "Oleg Dronov", "1/3" }, new[] { Text("Opponent"), Text("Stages") });
		Assert.Equal(2, Object.FindObjectsOfType<EnemieCard>().Length);
		// With 10 energy left the fight does not start and energy stays at 10; in Vladivostok the
		// same 10 is enough, the Cutscene loads and energy reaches 0.
		Energy.Consume(90);
		Run("click FightButton", "wait 0.1");
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Assert.Equal(10, Energy.currentValue);
		Run("click TournamentBack", "click Vladivostok/MapCityCard(Clone)", "click FightButton", "wait 0.1");
		Assert.Equal("Cutscene", SceneManager.GetActiveScene().name);
		Assert.Equal(0, Energy.currentValue);
	}

	[Fact]
	public void EnergyRegeneratesAPointAMinuteUpToAHundredShownWithItsFill()
	{
		Open("Loading");
		PlayerPrefs.SetInt("Energy.currentValue", 50);
		// Thirty seconds after the last use no point has come back yet, and the fill shows 50 of
		// 100 as 0.5.
		PlayerPrefs.SetString("Energy.lastConsumeTime", (DateTime.Now - TimeSpan.FromSeconds(30)).Ticks.ToString());
		Run("wait 0.1");
		Assert.Equal(50, Energy.currentValue);
		Assert.Equal(0.5f, GameObject.Find("EnergyFill").GetComponent<Image>().fillAmount, 1);
		PlayerPrefs.SetString("Energy.lastConsumeTime", (DateTime.Now - TimeSpan.FromSeconds(150)).Ticks.ToString());
		Run("wait 0.1");
		// 150 seconds gives two whole points, 50 to 52.
		Assert.Equal("52", Text("EnergyValue"));
		PlayerPrefs.SetString("Energy.lastConsumeTime", (DateTime.Now - TimeSpan.FromHours(2)).Ticks.ToString());
		Run("wait 0.1");
		// Two hours would give 120 points; the value stops at 100 and the fill is full.
		Assert.Equal("100", Text("EnergyValue"));
		Assert.Equal(1f, GameObject.Find("EnergyFill").GetComponent<Image>().fillAmount);
	}

	[Fact]
	public void TheInGameLogAndTheMusic()
	{
		Open("Loading");
		Debug.Log("hello log");
		Assert.Contains("[Log]: hello log", Text("Logger"));
		var music = MusicController.Instance;
		Assert.StartsWith("Track_", music.music.clip.name);
		Run("wait 4");
		Assert.Equal(0.5f, music.music.volume, 1);
		// The volume slider saves its value under Volume and sets the click sound's volume to it.
		GameObject.Find("Volume").GetComponent<Slider>().value = 0.3f;
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Volume"));
		Assert.Equal(0.3f, music.click.volume);
		Run("wait 27");
		Assert.True(music.music.isPlaying);
		Run("wait 30");
		Assert.True(music.music.isPlaying);
		Run("click StartButton", "click Vladivostok/MapCityCard(Clone)");
		Assert.True(music.click.isPlaying);
		// Loading the fight scene fades the music under 0.6 and then destroys the MusicController,
		// which Unity's object test reports as false.
		SceneManager.LoadScene("test");
		Run("wait 0.6");
		Assert.True(music.music.volume < 0.6f);
		Run("wait 0.6");
		Assert.False(music);
	}
}

public class CutsceneTests
{
	[Fact]
	public void TheCutsceneNamesBothFightersEntersTheRingAndEndsAtTheRoundScreen()
	{
		Open("Cutscene");
		Host.Start("Cutscene");
		// After 12 seconds the player's name is shown, after 42 the enemy's, with the versus
		// camera on.
		Run("wait 12");
		Assert.Equal("Alexey Polpudnikov", Text("FighterName"));
		Run("wait 30");
		Assert.Equal("Evgeny Erokhin", Text("FighterName"));
		Assert.True(Active("VersusCam"));
		// Calling Ring's OnTriggerEnter with CutPlayer sets the player's InRing flag, and 13
		// seconds later the RoundChange scene is active.
		Run("send Ring OnTriggerEnter CutPlayer");
		Assert.True(GameObject.Find("CutPlayer").GetComponent<Animator>().GetBool("InRing"));
		Run("wait 13");
		Assert.Equal("RoundChange", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheRoundScreenShowsTheRoundAndTheWinsThenStartsTheFight()
	{
		Fresh();
		// currentRound counts from 0, so 1 shows Round 2; one player win lights only the first
		// player marker.
		RoundManager.currentRound = 1;
		RoundManager.playerWins = 1;
		Host.Start("RoundChange");
		Assert.Equal("Round 2", Text("Round2"));
		Assert.False(Active("Round1"));
		Assert.Equal(new[] { true, false, false }, new[] { Active("PlayerWin1"), Active("PlayerWin2"), Active("EnemyWin1") });
		Run("click FightButton", "wait 2.1");
		Assert.Equal("test", SceneManager.GetActiveScene().name);
	}
}

public class FightTests
{
	/// <summary>
	/// Opens the fight scene with the enemy's AI switched on only when asked, and returns that AI.
	/// </summary>
	static BaseAI Fight(bool ai = false)
	{
		Open("test");
		var brain = Me.enemie.GetComponent<BaseAI>();
		brain.enabled = ai;
		return brain;
	}

	[Fact]
	public void TapsCombosSwipesBlocksAndHoldsUseTheirSkillsAndHitsCostHitPoints()
	{
		Fight();
		var used = new List<string>();
		Me.onUseSkill += s => used.Add(s.name);
		Run("down HandButton", "up HandButton", "wait 1");
		// One tap is a Punch_1 for 0.35, giving 14 energy to the player and 3.5 to the enemy, the
		// same 40 and 10 per point as an unblocked hit in CharacterTests.
		Assert.Equal(10f - 0.35f, Me.enemie.currentHP, 3);
		Assert.Equal(new[] { 14f, 3.5f }, new[] { Me.energy, Me.enemie.energy });
		// Three more taps run the combo from Punch_1 to Punch_3, a swipe up adds Punch_3, holding
		// BlockArea blocks and holding LegButton gives Kick_Strong.
		Run("down HandButton", "up HandButton", "down HandButton", "up HandButton", "down HandButton", "up HandButton", "wait 1.5");
		Run("swipe up", "wait 1", "down BlockArea", "wait 0.1");
		Assert.Same(SkillList.GetBlock(), Me.currentSkill);
		Run("up BlockArea", "wait 1", "down LegButton", "wait 3", "up LegButton", "wait 1");
		Assert.Equal(new[] { "Punch_1", "Punch_1", "Punch_2", "Punch_3", "Punch_3", "Block", "Kick_Strong" }, used);
		Assert.Equal(10f - 0.35f - 2 * 0.45f - 1f, Me.enemie.currentHP, 3);
	}

	[Fact]
	public void TheAIAttacksTauntsAndBlocks()
	{
		Fight(true);
		var used = new List<BaseSkill>();
		Me.enemie.onUseSkill += used.Add;
		Run("wait 25");
		Assert.Contains(used, s => s.name == "Taunt");
		Assert.Contains(used, s => s is AttackSkill && s.name != "Taunt");
		Assert.True(Me.currentHP < 10f);
		// Taps are repeated, at most 20 times, until the AI has blocked at least once.
		for (int i = 0; i < 20 && !used.Contains(SkillList.GetBlock()); i++) Run("down HandButton", "up HandButton", "wait 0.6");
		Assert.Contains(SkillList.GetBlock(), used);
	}

	[Fact]
	public void FullEnergyAsksForTheSuperSwipeAndTheButtonUsesTheSuperAttack()
	{
		Fight();
		Me.energy = 90f;
		// From 90 energy one tap's 14 fills the bar, which slows time and asks for one of three
		// swipes.
		Run("down HandButton", "up HandButton");
		var messages = new[] { "SwipeUp", "SwipeDown", "SwipeRight" };
		Until(() => messages.Any(Active));
		Assert.True(Active("SuperSwipeArea"));
		Assert.True(Time.timeScale < 1f);
		// The hint's name without its "Swipe" prefix, in lower case, is the swipe direction to
		// send.
		Run("swipe " + messages.First(Active).Substring(5).ToLower(), "wait 2");
		Assert.IsType<SuperSkill>(Me.lastSkill);
		// The super takes 3 on top of the tap's 0.35.
		Assert.Equal(10f - 0.35f - 3f, Me.enemie.currentHP, 3);
		Assert.False(Active("SuperSwipeArea"));
		Me.energy = 100f;
		Run("click SuperButton");
		Assert.Same(Player.currentFighter.SuperAttack, Me.currentSkill);
	}

	[Fact]
	public void TheAITakesDownThePlayerToo()
	{
		// With a takedown chance of 1, the test waits up to 10 seconds for the three fatality hits
		// on the player.
		Fight(true).fatallityChancePercentage = 1f;
		var fatal = new List<BaseSkill>();
		Me.onTakeDamage += s => { if (s is FatallitySkill) fatal.Add(s); };
		Until(() => fatal.Count == 3, 10f);
		Assert.True(Me.GetComponent<Animator>().GetBool("Victim_Success"));
	}

	[Fact]
	public void RoundKickBindsARandomSwipeToASpecialSkillUntilUsed()
	{
		Fight();
		Object.FindObjectOfType<FatallityBehaviour>().enabled = false;
		var original = Controller.Instance.swipes.Select(b => b.skill).ToArray();
		Me.energy = 50f;
		// From 50 energy the tap's 14 brings up the round-kick hint; a hit from the enemy then
		// binds one swipe to a skill whose name ends in _Strong.
		Run("down HandButton", "up HandButton");
		Until(() => Active("RoundKickHint"));
		Me.enemie.UseSkill(SkillList.GetAll().Find(s => s.name == "Punch_1"));
		Until(() => Me.currentHP < 10f);
		var bound = Controller.Instance.swipes.Single(b => b.skill.name.EndsWith("_Strong"));
		var special = bound.skill;
		var energy = Me.energy;
		Run("swipe " + bound.dir);
		Assert.Same(special, Me.lastSkill);
		// Using it costs 60 energy, clears the hint, puts every swipe back on its first skill and
		// sets time back to normal.
		Assert.Equal(energy - 60f, Me.energy);
		Assert.False(Active("RoundKickHint"));
		Assert.Equal(original, Controller.Instance.swipes.Select(b => b.skill));
		Assert.Equal(1f, Time.timeScale);
	}
}

public class RoundTests
{
	/// <summary>
	/// Hits the fighter with its enemy's super skill until it is dead.
	/// </summary>
	static void Knockout(Character ch)
	{
		while (ch.alive) ch.TakeDamage(ch.enemie.skillSets.Find(s => s.skill is SuperSkill).skill as SuperSkill, ch.enemie);
	}

	[Fact]
	public void TwoWonRoundsWinTheMatchAndPayTheStageReward()
	{
		Open("test");
		// The first knockout shows the black screen and, after about three seconds, the round
		// screen with currentRound at 1.
		Knockout(Me.enemie);
		Assert.True(Active("Blackscreen"));
		Run("wait 3.1");
		Assert.Equal("RoundChange", SceneManager.GetActiveScene().name);
		Assert.Equal(1, RoundManager.currentRound);
		Host.Start("test");
		// Restarting the fight and winning again ends the match: the stage pays 100 silver and 5
		// gold, making 400 and 15, and is marked completed.
		Knockout(Me.enemie);
		Run("wait 2.1");
		Assert.Equal(new[] { "REWARD", "100", "5" }, new[] { Text("Trophy"), Text("WinSilver"), Text("WinGold") });
		Assert.Equal(new[] { 400, 15 }, new[] { Silver.currentValue, Gold.currentValue });
		Assert.True(Player.currentMission.stages[0].isCompleted);
		Run("click WinContinue", "wait 0.1");
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		// Continuing returns to Loading with playerWins back at 0.
		Assert.Equal(0, RoundManager.playerWins);
	}

	[Fact]
	public void TwoLostRoundsShowGameOver()
	{
		Fresh();
		// With one enemy win already, losing this round ends the match with the game-over text, no
		// HUD and no silver paid.
		RoundManager.enemieWins = 1;
		Host.Start("test");
		Knockout(Me);
		Run("wait 2.1");
		Assert.Equal("Not bad, try again", Text("Fail"));
		Assert.False(Active("HUD"));
		Assert.Equal(300, Silver.currentValue);
	}

	[Fact]
	public void PauseResumeRestartAndBackToTheMenu()
	{
		Open("test");
		Run("click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Run("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("Panel"));
		var before = Controller.Instance;
		// Restart loads a new scene, so the old Controller is destroyed and a tap in the new one
		// starts Punch_1 at normal speed.
		Run("click PauseButton", "click Restart", "down HandButton", "up HandButton");
		Assert.False(before);
		Assert.Equal("Punch_1", Me.currentSkill.name);
		Assert.Equal(1f, Time.timeScale);
		RoundManager.playerWins = 1;
		Run("click PauseButton", "click Menu", "wait 0.1");
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Assert.Equal(0, RoundManager.playerWins);
	}

	[Fact]
	public void TheFirstFightRunsTheTutorialStepByStepThenTheRealFight()
	{
		Fresh();
		Tutorial.Tutorial.isFirstFight = true;
		Host.Start("test");
		var ai = Me.enemie.GetComponent<BaseAI>();
		// Each step shows its hint and waits for the matching input; the leg button stays hidden
		// until its own step.
		Assert.Equal("Tap the circle to strike", Text("TutorialText"));
		Assert.False(Active("LegButton"));
		Run("down HandButton", "up HandButton", "wait 1");
		Assert.Equal("Tap repeatedly to perform combo", Text("TutorialText"));
		Run("down HandButton", "up HandButton", "wait 1");
		Assert.Equal("Superskills are unique for each fighter", Text("TutorialText"));
		Run("click SuperButton", "wait 2");
		Assert.Equal("Hold the left side of the screen to block", Text("TutorialText"));
		Assert.False(ai.enabled);
		Run("down BlockArea", "wait 1");
		// After the block step has passed, BlockArea no longer takes the release.
		Assert.Equal("no active pointer handler BlockArea", Host.Do("up BlockArea"));
		Assert.Equal("Hold the circle to perform a hard strike", Text("TutorialText"));
		Run("down LegButton", "wait 2.5");
		Assert.Equal("Swipe down to takedown", Text("TutorialText"));
		Run("swipe down", "wait 3");
		Assert.Equal("Prepare for the real fight", Text("TutorialText"));
		Run("wait 2");
		// The tutorial ends by counting one won round, switching the AI on and clearing
		// isFirstFight; in the real fight a tap then does damage.
		Assert.False(Active("Tutorial"));
		Assert.True(ai.enabled);
		Assert.False(Tutorial.Tutorial.isFirstFight);
		Assert.Equal(1, RoundManager.playerWins);
		ai.enabled = false;
		var hp = Me.enemie.currentHP;
		Run("wait 1", "down HandButton", "up HandButton", "wait 1");
		Assert.True(Me.enemie.currentHP < hp);
	}

	[Fact]
	public void TheCamerasFollowTheSuperMoveAndTheWin()
	{
		Open("test");
		Me.enemie.GetComponent<BaseAI>().enabled = false;
		// Each shorts bone is named with its parent, with the PlayerSkin prefix removed, so the
		// check reads Hips and Spine.
		Assert.Equal(new[] { "Hips", "Spine" }, GameObject.Find("PlayerShorts").GetComponent<SkinnedMeshRenderer>().bones.Select(b => b.parent.name + b.name).Select(n => n.Replace("PlayerSkin", "")));
		Me.energy = 100f;
		Run("click SuperButton");
		// During the super exactly one of its cameras is on, and after 1.6 seconds none are.
		Assert.Single(Object.FindObjectOfType<SuperCamera>().cams, c => c.enabled);
		Run("wait 1.6");
		Assert.DoesNotContain(Object.FindObjectOfType<SuperCamera>().cams, c => c.enabled);
		var win = Object.FindObjectOfType<WinCamera>();
		Knockout(Me.enemie);
		Run("wait 2.5");
		// After the win the win camera is on and zoomed under a field of view of 60, the player's
		// rotation is frozen and the clothes play Win.
		Assert.True(win.cam.enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, Me.GetComponent<Rigidbody>().constraints);
		Assert.True(win.cam.fieldOfView < 60f);
		Assert.True(GameObject.Find("PlayerClothes").GetComponent<Animator>().GetBool("Win"));
	}
}

public class ProgramRunTests
{
	static string Play(string commands, bool russian = false)
	{
		// Runs the built Example.dll in a new process, gives it the commands one per line, closes
		// its input so it can finish, and returns all it printed.
		var start = new System.Diagnostics.ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
			{ RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
		start.Environment["LANG"] = russian ? "ru_RU.UTF-8" : "en_US.UTF-8";
		using (var p = System.Diagnostics.Process.Start(start))
		{
			p.StandardInput.Write(commands.Replace("|", "\n") + "\n");
			p.StandardInput.Close();
			var output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void ProgressIsKeptFromOneRunToTheNext()
	{
		Fresh();
		// The first run sets volume 0.3, picks the second fighter, buys Gamma and raises Punch_1;
		// the second run must still show all of it, and 300 silver less Punch_1's 100 leaves 200.
		Play("slide Volume 0.3|click Next|wait 0.5|click ShopButton|click FighterCard_Gamma|click ShopBack|click SkillsButton|click Skill_Punch_1|click UpgradeSkill");
		var output = Play("show|click ShopButton|show|click ShopBack|click SkillsButton|show");
		Assert.Contains("FighterName: Evgeny Erokhin", output);
		Assert.Contains("GoldValue: 2", output);
		Assert.Contains("SilverValue: 200", output);
		Assert.Contains("FighterCard_Delta_Name", output);
		Assert.DoesNotContain("FighterCard_Gamma_Name", output);
		Assert.Contains("Punch_1_Level: x2", output);
		Assert.Contains("Volume: 0.30", output);
	}

	[Fact]
	public void TextsAreRussianOrEnglishByTheSystemLanguage()
	{
		Fresh();
		// The same screens read in Russian when LANG is Russian, and in English otherwise.
		var ru = Play("show|click ShopButton|show", true);
		Assert.Contains("Title: Бои Дальнего Востока", ru);
		Assert.Contains("FighterName: Алексей Полпудников", ru);
		Assert.Contains("Weight: Вес: 84", ru);
		Assert.Contains("EnergyPack_20_Amount: + 20 энергии", ru);
		var en = Play("show");
		Assert.Contains("Title: Far East Fight", en);
		Assert.Contains("Hint: Choose your fighter", en);
	}
}
