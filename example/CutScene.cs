// The host's `Cutscene` and `RoundChange` scenes: the fighters shown and named, the ring entry, the round screen.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class CutScene
{
	/// <summary>
	/// Builds the fighters, the CutScenesController with its spawn points and cameras, the name UI
	/// and the ring controller, then switches on the roots with Finish.
	/// </summary>
	public static void Create()
	{
		// Each fighter starts at its tween's from point. Once enabled, the player slides from x -6
		// to -1 and the enemy from 6 to 1 over 3 seconds.
		var player = Fighter("CutPlayer", -6f, -1f, true);
		player.tag = "Player";
		// The enemy is built inactive, so Finish leaves it off.
		var enemy = Fighter("CutEnemy", 6f, 1f, false);
		// Made as a child of the enemy, so this target moves with it.
		var targetEnemy = Obj("TargetEnemy", enemy).transform;

		var cut = Obj("CutScenes").AddComponent<CutScenesController>();
		cut.Player = player;
		cut.Enemy = enemy;
		cut.TargetEnemy = targetEnemy;
		cut.SpawnFighter = new[] { Obj("SpawnPlayer").transform, Obj("SpawnEnemy").transform };
		// Only the enemy spawn is moved, to x 1; the player spawn stays at the origin.
		cut.SpawnFighter[1].position = new Vector3(1f, 0f, 0f);
		// The four move cameras, CamMove1 to CamMove4, stay inactive, while CamRing1, CamRing2 and
		// LookCam are switched on by Finish.
		cut.CamerasMove = new GameObject[4];
		for (int i = 0; i < cut.CamerasMove.Length; i++)
			cut.CamerasMove[i] = Add<Camera>("CamMove" + (i + 1), null, false).gameObject;
		cut.CamerasAroundRing = new[] { Add<Camera>("CamRing1").gameObject, Add<Camera>("CamRing2").gameObject };
		cut.VersusCam = Add<Camera>("VersusCam", null, false).gameObject;
		cut.FinalCam = Add<Camera>("FinalCam", null, false).gameObject;
		cut.sl = Add<Camera>("LookCam").gameObject.AddComponent<SimpleLookAt>();
		cut.sl.Target = player.transform;
		cut.Back = Img("Back", null, false).gameObject;
		// The logo tween grows from zero scale to its to value, which stays at its default. It is
		// disabled so it waits until something enables or plays it.
		var logo = Img("LogoLoad", null, false).gameObject.AddComponent<TweenScale>();
		logo.from = Vector3.zero;
		logo.enabled = false;
		cut.LogoLoad = logo.gameObject;

		var ui = Obj("InterfaceCut").AddComponent<InterfaceCut>();
		ui.NameFighter = Label("FighterName", ui.gameObject);
		ui.tt = ui.NameFighter.gameObject.AddComponent<TweenTransform>();
		// The fighter name moves between two marker transforms; NameShown sits 200 units above
		// InterfaceCut's origin.
		ui.tt.from = Obj("NameHidden", ui.gameObject).transform;
		ui.tt.to = Obj("NameShown", ui.gameObject).transform;
		ui.tt.to.localPosition = new Vector3(0f, 200f, 0f);
		ui.tt.enabled = false;

		var ring = Obj("CutController").AddComponent<CutController>();
		ring.PlayerObj = player;
		ring.EnemyObj = enemy;
		ring.RespawnRingPlayer = Obj("RingPlayer").transform;
		ring.RespawnRingEnemy = Obj("RingEnemy").transform;
		// The ring spawn points sit at x -0.75 and 0.75, the same x the fight scene gives its
		// fighters.
		ring.RespawnRingPlayer.position = new Vector3(-0.75f, 0.5f, 0f);
		ring.RespawnRingEnemy.position = new Vector3(0.75f, 0.5f, 0f);
		Obj("Ring").AddComponent<EnterRing>().gameObject.AddComponent<Collider>();

		Finish();
	}

	static GameObject Fighter(string name, float from, float to, bool active)
	{
		// The active argument becomes the root's flag for Finish, not an immediate SetActive.
		var go = Obj(name, null, active);
		go.AddComponent<Animator>();
		go.AddComponent<Collider>();
		var tween = go.AddComponent<TweenPosition>();
		tween.from = new Vector3(from, 0f, 0f);
		tween.to = new Vector3(to, 0f, 0f);
		tween.duration = 3f;
		tween.enabled = false;
		go.transform.position = tween.from;
		return go;
	}

	public static void CreateRoundChange()
	{
		var round = Obj("RoundCutscene").AddComponent<RoundCutscene>();
		round.fader = Img("Fader", round.gameObject, false).gameObject;
		round.anim = round.gameObject.AddComponent<Animator>();
		// Makes three labels, Round1 to Round3, localised as "Round 1" to "Round 3" in English.
		round.rounds = new GameObject[3];
		for (int i = 0; i < 3; i++)
			round.rounds[i] = Loc("Round" + (i + 1), round.gameObject, "Round " + (i + 1), "Раунд " + (i + 1)).gameObject;
		// Builds PlayerRounds then EnemyRounds, each holding two "*" labels as win marks.
		foreach (var isPlayer in new[] { true, false })
		{
			var side = isPlayer ? "Player" : "Enemy";
			var indicator = Obj(side + "Rounds").AddComponent<RoundIndicator>();
			indicator.IsPlayer = isPlayer;
			indicator.RoundImages = new[] { Label(side + "Win1", indicator.gameObject, "*").gameObject, Label(side + "Win2", indicator.gameObject, "*").gameObject };
		}
		// A root button wired straight to the round screen's LoadGame.
		Btn("FightButton", null, round.LoadGame);
		Finish();
	}
}
