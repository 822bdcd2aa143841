// The host's `test` scene: the fight, its HUD, the tutorial, the game-over panels and the cameras.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class FightScene
{
	/// <summary>
	/// Builds the two cross-linked fighters, the enemy AI, the player's swipe and button input, the
	/// camera rig, HUD, finishing combos, game-over panels, sounds, tutorial and arena dressing.
	/// Every root stays inactive until the final Finish, so each component has its references when
	/// it is switched on.
	/// </summary>
	public static void Create()
	{
		var player = Fighter("Player", true, -0.75f);
		var enemy = Fighter("Enemy", false, 0.75f);
		// Each Character points at the other through enemie.
		player.enemie = enemy;
		enemy.enemie = player;
		var ai = enemy.gameObject.AddComponent<BaseAI>();
		ai.ch = enemy;
		// A flat curve gives 1 at every time.
		ai.skillCurve = Flat(1f);
		ai.fatallityChancePercentage = 0.1f;

		// Both detectors sit on the same screen point, (800, 400). The super area is then switched
		// on and off by the combo events.
		var superSwipe = Add<SwipeDetector>("SuperSwipeArea");
		var swipe = Add<SwipeDetector>("SwipeArea");
		var ctrl = player.gameObject.AddComponent<Controller>();
		ctrl.ch = player;
		ctrl.swiper = swipe;
		// Skill lookups are by name; a name with no matching skill leaves the field null.
		ctrl.block = Skill<BlockSkill>("Block");
		// Up plays Punch_3, down plays Kick_1, right plays Punch_2 and left plays Kick_2.
		ctrl.swipes = new[] { Bind(SwipeDetector.SwipeDirection.up, "Punch_3"), Bind(SwipeDetector.SwipeDirection.down, "Kick_1"),
			Bind(SwipeDetector.SwipeDirection.right, "Punch_2"), Bind(SwipeDetector.SwipeDirection.left, "Kick_2") };
		// The chained assignment gives both detectors the same position.
		superSwipe.transform.position = swipe.transform.position = new Vector3(800f, 400f, 0f);
		var blockArea = Add<BlockHandler>("BlockArea");
		blockArea.transform.position = new Vector3(250f, 360f, 0f);
		// Dragging on the block area calls the controller's Block.
		blockArea.onDrag.AddListener(ctrl.Block);

		var cameraGo = Obj("MainCamera");
		cameraGo.tag = "MainCamera";
		cameraGo.transform.position = new Vector3(0f, 1.6f, -4f);
		var mainCam = cameraGo.AddComponent<Camera>();
		var fCamera = cameraGo.AddComponent<FCamera>();
		// The camera follows the heads of both fighters, the player through follower1 and the
		// enemy through follower2.
		fCamera.follower1 = new FCamera.FCameraTarget { followerTarget = UITargetFollower.Target.head, player = true };
		fCamera.follower2 = new FCamera.FCameraTarget { followerTarget = UITargetFollower.Target.head, player = false };
		fCamera.fluctuate = fCamera.shake = true;
		fCamera.fluctuationX = Flat(0.5f);
		fCamera.shakeMaxValue = new Vector3(0.05f, 0.05f, 0f);
		// Position shake and field-of-view shake share one Peak curve instance, so changing its
		// keys changes both.
		fCamera.shakeCurve = fCamera.shakeFovCurve = Peak();
		fCamera.shakeDuration = fCamera.shakeFovDuration = 0.3f;
		// Over 0.3 seconds the shake narrows the view from 60 toward 55 degrees, following the
		// curve.
		fCamera.shakeFovDefault = 60f;
		fCamera.shakeFovTarget = 55f;

		var hud = Obj("HUD");
		// Both buttons sit at x 1150, the punch button at y 260 and the kick button at y 110.
		var hand = SkillButton("HandButton", hud, AttackSkill.HitArea.high, "Punch", 260f);
		var leg = SkillButton("LegButton", hud, AttackSkill.HitArea.low, "Kick", 110f);
		var superButton = Img("SuperButton", hud).gameObject.AddComponent<UISuperAttackButton>();
		superButton.gameObject.AddComponent<Button>().onClick.AddListener(superButton.Attack);
		// Keeps the first bar made, which is the player's because the player comes first in the
		// array. The sounds use it below.
		HPBar playerHp = null;
		foreach (var ch in new[] { player, enemy })
		{
			// Bars are named from the character, e.g. PlayerHP and EnemyEnergy.
			var hp = Add<HPBar>(ch.name + "HP", hud);
			playerHp = playerHp ?? hp;
			hp.ch = ch;
			hp.slider = hp.gameObject.AddComponent<Slider>();
			var energy = Add<EnergyBar>(ch.name + "Energy", hud);
			energy.ch = ch;
			energy.slider = energy.gameObject.AddComponent<Slider>();
		}
		var interfaceGame = hud.AddComponent<InterfaceGame>();
		interfaceGame.Avatars = new[] { Img("PlayerAvatar", hud), Img("EnemyAvatar", hud) };
		// Its click listener is added further down, once GameOver exists.
		var pauseButton = Btn("PauseButton", hud, null);

		var combo = Obj("FatallityCombo").AddComponent<FatallityCombo>();
		// The base starts inactive while its two children are active, so target and meter show
		// only when the base is switched on.
		combo.comboBase = Rect("ComboBase", combo.gameObject, false);
		combo.comboTarget = Rect("ComboTarget", combo.comboBase.gameObject, true);
		combo.comboMeter = Rect("ComboMeter", combo.comboBase.gameObject, true);
		var takedown = Obj("FatallityBehaviour").AddComponent<FatallityBehaviour>();
		// Uses the Animators that Fighter added to each character.
		takedown.me = player.GetComponent<Animator>();
		takedown.other = enemy.GetComponent<Animator>();
		takedown.SwipeDetector = swipe;

		var comboSwipes = Obj("ComboSwipes").AddComponent<ComboSwipes>();
		comboSwipes.swipeMessageUp = Loc("SwipeUp", comboSwipes.gameObject, "Swipe up!", "Свайп вверх!").gameObject;
		comboSwipes.swipeMessageDown = Loc("SwipeDown", comboSwipes.gameObject, "Swipe down!", "Свайп вниз!").gameObject;
		comboSwipes.swipeMessageRight = Loc("SwipeRight", comboSwipes.gameObject, "Swipe right!", "Свайп вправо!").gameObject;
		// All three swipe prompts start hidden.
		foreach (var message in new[] { comboSwipes.swipeMessageUp, comboSwipes.swipeMessageDown, comboSwipes.swipeMessageRight })
			message.SetActive(false);
		// Both listeners ignore their argument and only toggle the super swipe area.
		comboSwipes.onWaitForSuperMoveBegin.AddListener(s => superSwipe.gameObject.SetActive(true));
		comboSwipes.onWaitForSuperMoveEnd.AddListener(s => superSwipe.gameObject.SetActive(false));

		var roundKick = Obj("RoundKick").AddComponent<RoundKick>();
		roundKick.replacers = new BaseSkill[] { Skill<AttackSkill>("Punch_Strong"), Skill<AttackSkill>("Kick_Strong") };
		roundKick.related = new[] { Loc("RoundKickHint", roundKick.gameObject, "Swipe for a special strike!", "Свайп для особого удара!").gameObject };

		var rounds = Obj("RoundManager").AddComponent<RoundManager>();
		rounds.self = player;
		rounds.enemie = enemy;

		var gameOver = Obj("GameOver").AddComponent<GameOver>();
		gameOver.roundManager = rounds;
		gameOver.gamePanels = new[] { hud };
		gameOver.blackscreen = Img("Blackscreen", gameOver.gameObject, false);
		// Panel and its three children are all built inactive. As children they get that state at
		// once, and Finish does not touch them.
		gameOver.Panel = Obj("Panel", gameOver.gameObject, false);
		gameOver.PauseWidget = Obj("PauseWidget", gameOver.Panel, false);
		gameOver.EndUI = Obj("EndUI", gameOver.Panel, false);
		gameOver.WinUI = Obj("WinUI", gameOver.Panel, false);
		pauseButton.onClick.AddListener(gameOver.Pause);
		// ResumeButton serves Resume, LoseContinue and WinContinue; Restart serves both the pause
		// and the lose screens.
		Btn("Resume", gameOver.PauseWidget, gameOver.ResumeButton);
		Btn("Restart", gameOver.PauseWidget, gameOver.Restart);
		Btn("Menu", gameOver.PauseWidget, gameOver.Menu);
		gameOver.fail = Label("Fail", gameOver.EndUI);
		Btn("LoseRestart", gameOver.EndUI, gameOver.Restart);
		Btn("LoseContinue", gameOver.EndUI, gameOver.ResumeButton);
		gameOver.trophy = Label("Trophy", gameOver.WinUI);
		gameOver.winSilver = Label("WinSilver", gameOver.WinUI);
		gameOver.winGold = Label("WinGold", gameOver.WinUI);
		Btn("WinContinue", gameOver.WinUI, gameOver.ResumeButton);
		// The order is the win image, then the lose image.
		interfaceGame.EndPlayer = new[] { Img("WinFighter", gameOver.WinUI), Img("LoseFighter", gameOver.EndUI) };

		var sounds = Obj("GamePlaySounds").AddComponent<GamePlaySounds>();
		sounds.Screams = Add<AudioSource>("Screams", sounds.gameObject);
		sounds.Normals = Add<AudioSource>("Normals", sounds.gameObject);
		sounds.Punch = Add<AudioSource>("Punch", sounds.gameObject);
		sounds.clipsPunch = new[] { new AudioClip { name = "Punch_1" }, new AudioClip { name = "Punch_2" } };
		sounds.hp = playerHp;
		sounds.character = player;

		var tutorial = Obj("Tutorial").AddComponent<Tutorial.Tutorial>();
		tutorial.label = Label("TutorialText", tutorial.gameObject);
		tutorial.main = player;
		tutorial.ai = ai;
		// These lines need the tutorial's step objects and their related lists to exist as soon as
		// AddComponent returns. Punch and doublePunch both point at the hand button.
		tutorial.punch.related.Add(hand);
		tutorial.doublePunch.related.Add(hand);
		tutorial.superSkill.related.Add(superButton.gameObject);
		tutorial.blockSkill.related.Add(blockArea.gameObject);
		tutorial.holdKick.related.Add(leg);
		tutorial.takedown.related.Add(swipe.gameObject);

		var win = Obj("WinCamera").AddComponent<WinCamera>();
		win.defaultMainCam = mainCam;
		win.cam = Add<Camera>("WinCam", win.gameObject);
		// The win camera starts disabled; it is given a 30-degree target view and a 2-second
		// duration.
		win.cam.enabled = false;
		win.targetFov = 30f;
		win.duration = 2f;
		var superCamera = Obj("SuperCamera").AddComponent<SuperCamera>();
		superCamera.cams = new[] { Add<Camera>("SuperCam1", superCamera.gameObject), Add<Camera>("SuperCam2", superCamera.gameObject) };
		// Every super camera starts disabled with an idle position tween.
		foreach (var c in superCamera.cams)
		{
			c.enabled = false;
			c.gameObject.AddComponent<TweenPosition>().enabled = false;
		}
		var referee = Obj("Referee");
		referee.AddComponent<Animator>();
		referee.AddComponent<Referee>().FCamera = fCamera;
		// Fetches the Referee added just above to set its speed to 1.
		referee.GetComponent<Referee>().Speed = 1f;
		Obj("Spotlight").AddComponent<LookAt>().side = LookAt.Side.enemie;
		foreach (var name in new[] { "Flash1", "Flash2" })
		{
			var flash = Obj(name);
			flash.AddComponent<LensFlare>();
			var f = flash.AddComponent<Flashe>();
			// Each flash is set to start after 2 seconds, repeat every 4 and last 0.5, shaped by
			// the Peak curve.
			f.startDelay = 2f;
			f.repeatingInterval = 4f;
			f.flashDuration = 0.5f;
			f.curve = Peak();
		}
		var crowd = Obj("Crowd");
		crowd.AddComponent<Renderer>();
		crowd.AddComponent<RandomMaterial>().mats = new[] { new Material { name = "Crowd_1" }, new Material { name = "Crowd_2" }, new Material { name = "Crowd_3" } };
		Obj("PlayerInformator").AddComponent<PlayerInformator>();

		Finish();
	}

	/// <summary>
	/// Places the fighter at x and gives it 10 HP and charName equal to name. It adds head and body
	/// markers 1.7 and 1.1 above the root, plus two skinned renderers.
	/// </summary>
	static Character Fighter(string name, bool isPlayer, float x)
	{
		var go = Obj(name);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<Animator>();
		var spawner = go.AddComponent<FighterModelSpawner>();
		spawner.isPlayer = isPlayer;
		spawner.AddCharacterInfo = true;
		var ch = go.AddComponent<Character>();
		ch.maxHP = 10f;
		ch.charName = name;
		go.AddComponent<CharacterAnimation>().ch = ch;
		go.AddComponent<CharacterPositionHandler>();
		go.AddComponent<Rigidbody>();
		Obj(name + "Head", go).AddComponent<UITargetHead>().transform.localPosition = new Vector3(0f, 1.7f, 0f);
		Obj(name + "Body", go).AddComponent<UITargetBody>().transform.localPosition = new Vector3(0f, 1.1f, 0f);
		Add<Animator>(name + "Clothes", go).gameObject.AddComponent<ClothesAnimatorFix>();
		var skin = Add<SkinnedMeshRenderer>(name + "Skin", go);
		// Each renderer gets its own Hips and Spine children; the skin's root bone is its Hips.
		skin.bones = new[] { Obj("Hips", skin.gameObject).transform, Obj("Spine", skin.gameObject).transform };
		skin.rootBone = skin.bones[0];
		var shorts = Add<SkinnedMeshRenderer>(name + "Shorts", go);
		shorts.bones = new[] { Obj("Hips", shorts.gameObject).transform, Obj("Spine", shorts.gameObject).transform };
		// The shorts are bound to the skin renderer through the retargeter.
		shorts.gameObject.AddComponent<SkinnedMeshBoneRetargeter>().targetRenderer = skin;
		return ch;
	}

	static Controller.SwipeBind Bind(SwipeDetector.SwipeDirection dir, string skill)
	{
		return new Controller.SwipeBind { dir = dir, skill = Skill<BaseSkill>(skill) };
	}

	static GameObject SkillButton(string name, GameObject parent, AttackSkill.HitArea area, string kind, float y)
	{
		var go = Obj(name, parent);
		go.transform.position = new Vector3(1150f, y, 0f);
		go.AddComponent<CanvasGroup>();
		var b = go.AddComponent<UISkillButton>();
		b.hitArea = area;
		// The kind picks four skills by name, e.g. "Punch" gives Punch_1, Punch_2, Punch_3 and
		// Punch_Strong.
		b.skill = Skill<BaseSkill>(kind + "_1");
		b.betterSkill = Skill<BaseSkill>(kind + "_2");
		b.bestSkill = Skill<BaseSkill>(kind + "_3");
		b.holdSkill = Skill<BaseSkill>(kind + "_Strong");
		b.singleTapIndicator = Img(name + "Tap1", go).gameObject;
		b.doubleTapIndicator = Img(name + "Tap2", go).gameObject;
		b.tripleTapIndicator = Img(name + "Tap3", go).gameObject;
		// The hold indicator starts inactive, and its slider is made as its child.
		b.holdIndicator = Img(name + "Hold", go, false).transform;
		b.slider = Add<Slider>(name + "HoldSlider", b.holdIndicator.gameObject);
		return go;
	}

	/// <summary>
	/// Bypasses Obj, so the object never enters the roots list and takes its active flag at once.
	/// The parent must be non-null, since parent.transform is read directly.
	/// </summary>
	static RectTransform Rect(string name, GameObject parent, bool active)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return (RectTransform)go.transform;
	}

	static AnimationCurve Peak()
	{
		// Rises from 0 at the start to 1 halfway and falls back to 0 at the end.
		return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
	}
}
