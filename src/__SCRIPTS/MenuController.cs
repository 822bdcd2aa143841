/*
 * Drives the profile menu for the fighter at PlayerMenu.Instance.index: lock overlays, localized
 * weight, height and age labels, level, and four stat bars that glide to their new values.
 * UpdateInfo is the single refresh point. It runs at Start, after each skill purchase and whenever
 * PlayerMenu switches fighters. It ends by firing EventInfo so listeners such as skill cards
 * refresh too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuController : UnityEngine.MonoBehaviour {

    public static MenuController Instance;

    public Text[] NamePlayer;
    public Text[] WeightPlayer;
    public Text[] HeightPlayer;
    public Text Age, Level;
    public Image[] PlayerAdvanced;

    public Slider Volume;
    const string weight_ru = "Вес: ";
    const string weight_en = "Weight: ";
    const string height_ru = "Рост: ";
    const string height_en = "Height: ";
    const string age_ru = "Возраст: ";
    const string age_en = "Age: ";
    /// <summary>
    /// Each prefix follows the system language: Russian gets the Russian text and every other
    /// language gets English, so weight 80 shows as "Weight: 80".
    /// </summary>
    private string weight {
        get {
            return Application.systemLanguage == SystemLanguage.Russian ? weight_ru : weight_en;
        }
    }

    private string height {
        get {
            return Application.systemLanguage == SystemLanguage.Russian ? height_ru : height_en;
        }
    }

    private string age {
        get {
            return Application.systemLanguage == SystemLanguage.Russian ? age_ru : age_en;
        }
    }
    
	void Start () {
        Instance = this;
        UpdateInfo();
        // Volume defaults to 1 when nothing has been saved under the Volume key.
        Volume.value = PlayerPrefs.GetFloat("Volume", 1.0f);
        if (EventInfo == null)
            EventInfo = new UnityEngine.Events.UnityEvent();
	}

    public float Duration;
    private float targetAge = 0f, targetWeight = 0f, targetHeight = 0f,
        targetHp = 0f, targetStamina = 0f, targetPower = 0f, targetLevel = 0;

    [Header("Контейнеры которые блокируются и открываются LOCK:")]
    public GameObject StartLock;
    public GameObject LockProfile, StartButton, ProfileSection;
    public GameObject[] BackBtnsProfile;

    public void UpdateInfo() {       
        // An available fighter shows the start button, profile section and back buttons and hides
        // both lock overlays; an unavailable one gets the reverse.
        StartButton.SetActive(PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].isAvailableToPlayer);
        ProfileSection.SetActive(PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].isAvailableToPlayer);
        LockProfile.SetActive(!PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].isAvailableToPlayer);
        StartLock.SetActive(!PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].isAvailableToPlayer);

        foreach (var back in BackBtnsProfile) {
            back.SetActive(PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].isAvailableToPlayer);
        }

        foreach (var name in NamePlayer) {
            name.text = "" + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].figherNameLocal;
        }

        foreach (var weight in WeightPlayer)
            weight.text = this.weight + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].weight;

        foreach (var height in HeightPlayer)
            height.text = this.height + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].height;

        Level.text = "" + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].level;

        targetHp = PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].hp;
        targetStamina = PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].stamina;
        targetPower = PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].power;
        targetLevel = PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].progressLvl;
        Age.text = this.age + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].age;

        // Stopping by name before restarting keeps one animation running, so a quick second
        // refresh retargets the bars instead of starting a second loop.
        StopCoroutine("LerpNumbers");
        StartCoroutine("LerpNumbers");

        EventInfo.Invoke();
    }

    /// <summary>
    /// Each frame moves each bar from its current fill toward its target by a fraction t that grows
    /// from 0 to 1 over Duration, so the motion slows as it closes in. With fill 0, target 1 and t
    /// at 0.5, that frame sets 0.5. PlayerAdvanced needs four images in the order hp, stamina,
    /// power and level progress, and Image clamps fill to 0..1.
    /// </summary>
    IEnumerator LerpNumbers() {
        var endTime = Time.time + Duration;
        while (Time.time < endTime) {
            var t = (endTime - Time.time) / Duration;
            t = 1f - t;
            foreach (var height in HeightPlayer) {
                height.text = this.height + PlayerMenu.Instance.menuFighters[PlayerMenu.Instance.index].height;
            }
            PlayerAdvanced[0].fillAmount = Mathf.Lerp(PlayerAdvanced[0].fillAmount, targetHp, t);
            PlayerAdvanced[1].fillAmount = Mathf.Lerp(PlayerAdvanced[1].fillAmount, targetStamina, t);
            PlayerAdvanced[2].fillAmount = Mathf.Lerp(PlayerAdvanced[2].fillAmount, targetPower, t);
            PlayerAdvanced[3].fillAmount = Mathf.Lerp(PlayerAdvanced[3].fillAmount, targetLevel, t);
            yield return null;
        }
    }

    public void SetVolume() {
        MusicController.Instance.ChangeVolume(Volume.value);
    }

    public void Click() {
        MusicController.Instance.Click();
    }

    void OnEnable() {
        SkillController.Instance.onBuySkill += OnBuySkillHandler;
    }

    void OnDisable() {
        SkillController.Instance.onBuySkill -= OnBuySkillHandler;
    }

    /// <summary>
    /// Any purchase refreshes the whole panel, which also fires EventInfo again.
    /// </summary>
    void OnBuySkillHandler(Character.SkillSet _skillSet) {
        UpdateInfo();
    }

    public UnityEvent EventInfo;
}
