// The host's `Loading` scene: the menu, shop, skills, tournament map and tournament screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the menu scene in code: each object is made by name, its components are added, and their
/// fields and button listeners are set by hand.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Runs top to bottom in one pass. Each screen object is made before any button that takes it
	/// as a target. Each prefab is made before the generator or stage that is given it.
	/// </summary>
	public static void Create()
	{
		Obj("LanguageController").AddComponent<LanguageController>();

		var musicGo = Obj("MusicController");
		var music = musicGo.AddComponent<MusicController>();
		music.music = Add<AudioSource>("Music", musicGo);
		music.click = Add<AudioSource>("Click", musicGo);
		// Both tracks get a length of 30 seconds. This setup's AudioSource counts isPlaying from
		// the clip's length, so a track played here ends after 30 seconds of unscaled time.
		music.musicSource = new[] { new AudioClip { name = "Track_1", length = 30f }, new AudioClip { name = "Track_2", length = 30f } };

		var logText = Label("Logger", null);
		logText.gameObject.AddComponent<Logger>().dontDestroy = true;

		var skills = Obj("SkillController").AddComponent<SkillController>();

		var listener = Obj("MenuListener").AddComponent<MenuListener>();
		listener.Duration = 0.5f;
		listener.BlackScreen = Img("Fade", listener.gameObject);
		// Color.clear has zero alpha, so the fade image starts invisible over the menu.
		listener.BlackScreen.color = Color.clear;

		var main = Obj("MainScreen");
		// The shop, skills, map and tournament screens get a third argument of false that
		// MainScreen does not. All five exist before the Nav calls below that take them as
		// targets.
		var shop = Obj("ShopScreen", null, false);
		var skillsScreen = Obj("SkillsScreen", null, false);
		var map = Obj("MapScreen", null, false);
		var tournament = Obj("TournamentScreen", null, false);

		var playerMenu = Obj("PlayerMenu").AddComponent<PlayerMenu>();
		playerMenu.Duration = 0.3f;
		playerMenu.CurFighter = new[] { Img("Fighter_A", playerMenu.gameObject), Img("Fighter_B", playerMenu.gameObject) };
		playerMenu.AvatarFighter = new[] { Img("Avatar_A", playerMenu.gameObject), Img("Avatar_B", playerMenu.gameObject) };
		playerMenu.CabinetFighter = new[] { Img("Cabinet_A", playerMenu.gameObject), Img("Cabinet_B", playerMenu.gameObject) };
		playerMenu.VersusFighter = new[] { Img("Versus", playerMenu.gameObject) };
		playerMenu.LeaderBoard = Img("LeaderBoard", playerMenu.gameObject);
		Btn("Next", main, () => playerMenu.ChangePers(true));
		Btn("Previous", main, () => playerMenu.ChangePers(false));

		var menu = Obj("MenuController").AddComponent<MenuController>();
		menu.Duration = 0.5f;
		menu.NamePlayer = new[] { Label("FighterName", main) };
		menu.WeightPlayer = new[] { Label("Weight", main) };
		menu.HeightPlayer = new[] { Label("Height", main) };
		menu.Age = Label("Age", main);
		menu.Level = Label("Level", main);
		menu.PlayerAdvanced = new[] { Img("HpFill", main), Img("StaminaFill", main), Img("PowerFill", main), Img("LevelFill", main) };
		menu.Volume = Add<Slider>("Volume", main);
		// The slider's new value v is dropped, because SetVolume takes no argument.
		menu.Volume.onValueChanged.AddListener(v => menu.SetVolume());
		menu.StartLock = Loc("StartLock", main, "Buy this fighter in the shop", "Купи этого бойца в магазине").gameObject;
		menu.LockProfile = Img("LockProfile", main).gameObject;
		menu.ProfileSection = Img("Profile", main).gameObject;
		menu.BackBtnsProfile = new[] { Img("ProfileBack", main).gameObject };
		// The Start button is the only Nav here whose result is kept, so MenuController can reach
		// its GameObject.
		menu.StartButton = Nav("StartButton", main, map, main).gameObject;
		Nav("ShopButton", main, shop, main);
		Nav("SkillsButton", main, skillsScreen, main);
		Loc("Title", main, "Far East Fight", "Бои Дальнего Востока");
		var hint = Label("Hint", main).gameObject.AddComponent<LocalizeText>();
		hint.texts = new List<LocalizeText.LocalizatedText> {
			new LocalizeText.LocalizatedText { language = SystemLanguage.English, text = "Choose your fighter" },
			new LocalizeText.LocalizatedText { language = SystemLanguage.Russian, text = "Выбери бойца" } };

		var gold = Obj("Gold").AddComponent<GoldVizualizer>();
		gold.value = Label("GoldValue", gold.gameObject);
		gold.tweener = Add<TweenScale>("GoldIcon", gold.gameObject);
		var silver = Obj("Silver").AddComponent<SilverVizualizer>();
		silver.value = Label("SilverValue", silver.gameObject);
		silver.tweener = Add<TweenScale>("SilverIcon", silver.gameObject);
		// Both icon tweens scale to 1.3 on x and y, with z kept at 1, over 0.3 seconds. They start
		// disabled, so neither runs until something enables it.
		foreach (var tween in new[] { gold.tweener, silver.tweener })
		{
			tween.to = new Vector3(1.3f, 1.3f, 1f);
			tween.duration = 0.3f;
			tween.enabled = false;
		}
		var energy = Obj("Energy").AddComponent<EnergyVizualizer>();
		energy.value = Label("EnergyValue", energy.gameObject);
		energy.maxValue = Label("EnergyMax", energy.gameObject);
		energy.fill = Img("EnergyFill", energy.gameObject);

		var back = Obj("Background").AddComponent<BackWindowAnim>();
		back.Container = new[] { Blank("Back_1"), Blank("Back_2"), Blank("Back_3") };
		back.timeBack = 5f;
		back.CurImage = new[] { Img("BackA", back.gameObject), Img("BackB", back.gameObject) };
		var monitor = Img("Monitor", null).gameObject.AddComponent<AnimateMonitor>();
		// GetComponent takes the first Image on the Monitor object, which is the one Img put
		// there.
		monitor.Cur = monitor.GetComponent<Image>();
		monitor.TimeBetween = 0.2f;
		monitor.Frames = new[] { Blank("Monitor_1"), Blank("Monitor_2"), Blank("Monitor_3") };
		var glow = Img("Glow", null).gameObject.AddComponent<AlphaImage>();
		glow.Duration = 1f;
		glow.Loop = true;
		var fadeIn = Obj("FadeIn").AddComponent<FadeIn>();
		fadeIn.duration = 1f;
		fadeIn.blackScreen = Img("StartBlack", fadeIn.gameObject);
		// The logo is a plain GameObject with a RectTransform, parented to MainScreen with
		// worldPositionStays false, so its local position, rotation and scale stay as made.
		var logo = new GameObject("Logo", typeof(RectTransform));
		logo.transform.SetParent(main.transform, false);
		var scaler = logo.AddComponent<UIScaler>();
		scaler.size = 200f;
		scaler.relativeResolution = new Vector2(1920f, 1080f);

		// Only fighters that are not availableToPlayer get a shop card. Replace drops every
		// "Fighter_" in the name, so Fighter_Bear gives FighterCard_Bear, whose labels are then
		// FighterCard_Bear_Name and FighterCard_Bear_Price.
		foreach (var fighter in FighterList.GetAll().FindAll(f => !f.availableToPlayer))
		{
			var card = Obj("FighterCard_" + fighter.name.Replace("Fighter_", ""), shop).AddComponent<FighterCard>();
			card.fighter = fighter;
			card.nameText = Label(card.name + "_Name", card.gameObject);
			card.priceText = Label(card.name + "_Price", card.gameObject);
			card.gameObject.AddComponent<Button>().onClick.AddListener(card.Buy);
		}
		// Each energy pack costs a tenth of its amount by integer division: 20 costs 2 and 50
		// costs 5.
		foreach (var amount in new[] { 20, 50 })
		{
			var pack = Obj("EnergyPack_" + amount, shop).AddComponent<EnergyPack>();
			pack.increase = amount;
			pack.price = amount / 10;
			pack.priceText = Label(pack.name + "_Price", pack.gameObject);
			pack.increaseText = Label(pack.name + "_Amount", pack.gameObject);
			pack.gameObject.AddComponent<Button>().onClick.AddListener(pack.Buy);
		}
		foreach (var amount in new[] { 100, 500 })
		{
			var pack = Obj("GoldPack_" + amount, shop).AddComponent<GoldInapp>();
			pack.value = amount;
			pack.description = Label(pack.name + "_Amount", pack.gameObject);
			// The foreach variable is fresh on each pass, so each lambda keeps its own pack. The
			// 100 pack asks Store for gold_100 and the 500 pack for gold_500, each passing its own
			// AddGold along.
			pack.gameObject.AddComponent<Button>().onClick.AddListener(() => Store.Purchase("gold_" + pack.value, pack.AddGold));
		}
		var silverItem = Obj("SilverPack_500", shop).AddComponent<SilverShopItem>();
		silverItem.value = 500;
		silverItem.price = 5;
		silverItem.description = Label("SilverPack_500_Amount", silverItem.gameObject);
		silverItem.priceText = Label("SilverPack_500_Price", silverItem.gameObject);
		silverItem.gameObject.AddComponent<Button>().onClick.AddListener(silverItem.Buy);
		Nav("ShopBack", shop, main, shop);

		// Makes one item per non-super skill name, plus one extra named Super. That extra item is
		// flagged isSuper and gets no skill object, while every other item looks up its skill by
		// name.
		foreach (var skill in SkillList.GetAll().FindAll(s => !(s is SuperSkill)).ConvertAll(s => s.name).Append("Super"))
		{
			var item = Obj("Skill_" + skill, skillsScreen).AddComponent<ItemSkillUI>();
			item.isSuper = skill == "Super";
			item.item = item.isSuper ? null : Skill<BaseSkill>(skill);
			item.BaseName = Label(skill + "_Name", item.gameObject);
			item.KoefX = Label(skill + "_Level", item.gameObject);
			item.BuyBtn = Img(skill + "_Buy", item.gameObject).gameObject;
			item.UpgradeBtn = Img(skill + "_Upgrade", item.gameObject).gameObject;
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.CheckSkill);
		}
		// These four labels sit on the skills screen itself and are shared by every skill item;
		// the UpgradeSkill button calls SkillController.Buy.
		skills.SkillName = Label("SkillName", skillsScreen);
		skills.Description = Label("SkillDescription", skillsScreen);
		skills.SilverPrice = Label("SkillSilverPrice", skillsScreen);
		skills.GoldPrice = Label("SkillGoldPrice", skillsScreen);
		Btn("UpgradeSkill", skillsScreen, skills.Buy);
		Nav("SkillsBack", skillsScreen, main, skillsScreen);

		// The city card is built as a prefab and handed to MapGenerator as its template. Every
		// city from Mission.GetAllCities then gets an image under the map, named by the city's
		// ToString, with a MapCitySpawner for that city.
		var cityCard = Prefab("MapCityCard");
		var cardScript = cityCard.AddComponent<MapCityCard>();
		cardScript.nameLabel = Label("CityName", cityCard);
		cityCard.AddComponent<Button>().onClick.AddListener(cardScript.Click);
		var generator = Obj("Map", map).AddComponent<MapGenerator>();
		generator.prefab = cardScript;
		foreach (var city in Mission.GetAllCities())
			Img(city.ToString(), generator.gameObject).gameObject.AddComponent<MapCitySpawner>().city = city;
		Nav("MapBack", map, main, map);
		var missions = Obj("MissionController");
		missions.AddComponent<MissionController>();
		// This object carries MissionController and an EventButton that lists the tournament
		// screen to activate and the map to deactivate. GetComponent on the next line returns that
		// same EventButton, the only one here.
		missions.AddComponent<EventButton>().Activate = new[] { tournament };
		missions.GetComponent<EventButton>().Deactivate = new[] { map };

		var enemyCard = Prefab("EnemieCard");
		var enemyScript = enemyCard.AddComponent<EnemieCard>();
		enemyScript.m_canvasGroup = enemyCard.AddComponent<CanvasGroup>();
		enemyScript.m_avatar = Img("CardAvatar", enemyCard);
		enemyScript.m_name = Label("CardName", enemyCard);
		enemyScript.m_level = Label("CardLevel", enemyCard);
		enemyScript.m_health = Label("CardHealth", enemyCard);
		enemyScript.m_energy = Label("CardEnergy", enemyCard);
		enemyScript.m_power = Label("CardPower", enemyCard);
		var stage = Obj("FinalStageUI").AddComponent<FinalStageUI>();
		stage.prefab = enemyScript;
		stage.offset = new Vector3(0f, -120f, 0f);
		stage.cardPivot = Obj("Cards", tournament).transform;
		stage.ChampionImage = Img("ChampionImage", tournament);
		stage.NameChampion = Label("Champion", tournament);
		stage.NameTournament = Label("Tournament", tournament);
		stage.Silver = Label("RewardSilver", tournament);
		stage.Gold = Label("RewardGold", tournament);
		stage.NameCurEnemy = Label("Opponent", tournament);
		stage.AvaCurEnemy = Img("OpponentImage", tournament);
		stage.AvaCurEnemyLoad = Img("OpponentLoadImage", tournament);
		stage.NameTournamentInfo = Label("TournamentInfo", tournament);
		stage.NameDescriptionT = Label("TournamentDescription", tournament);
		stage.PercentTournament = Label("Progress", tournament);
		stage.PercentSlider = Add<Slider>("ProgressBar", tournament);
		stage.helmets = Label("Stages", tournament);
		// Each stat array holds the player's label at index 0 and the opponent's at index 1.
		stage.Level = new[] { Label("PlayerLevel", tournament), Label("OpponentLevel", tournament) };
		stage.Hp = new[] { Label("PlayerHp", tournament), Label("OpponentHp", tournament) };
		stage.Stamina = new[] { Label("PlayerStamina", tournament), Label("OpponentStamina", tournament) };
		stage.Power = new[] { Label("PlayerPower", tournament), Label("OpponentPower", tournament) };
		var fight = Nav("FightButton", tournament, null, null);
		// The handler first spends the current mission's energy cost. It loads the Cutscene scene
		// only when Energy.Consume returns true, and otherwise does nothing more.
		fight.eventCustom.Add(new EventDelegate(() => { if (Energy.Consume(Player.currentMission.energyConsumption)) SceneManager.LoadScene("Cutscene"); }));
		Nav("TournamentBack", tournament, map, tournament);

		Finish();
	}
}
