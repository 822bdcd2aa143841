/*
 * Shows one skill's name and level multiplier, and picks between a buy and an upgrade button. The
 * skill is the current fighter's super attack when isSuper is set, otherwise the inspector item.
 * Its SkillSet is looked up again on every refresh, which runs at Start, whenever MenuController
 * fires EventInfo, and around CheckSkill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSkillUI : UnityEngine.MonoBehaviour {

    [Header("Текстовые поля для редактирования:")]
    public Text BaseName;
    public Text KoefX;

    [Header("Объекты загрузки:")]
    public bool isSuper;
    public BaseSkill item;
    public GameObject BuyBtn, UpgradeBtn;
    private BlockSkill block;
    private AttackSkill attack;
    private Character.SkillSet skillset;

    private BaseSkill GetItem() {
        if (isSuper)
            return Player.currentFighter.GetSuperAttack();
        else
            return item;
    }

    void Start() {
        MenuController.Instance.EventInfo.AddListener(UpdateInfo);
        UpdateInfo();
    }

    void OnEnable() {
        SkillController.Instance.onBuySkill += OnBuySkillHandler;
    }

    void OnDisable() {
        SkillController.Instance.onBuySkill -= OnBuySkillHandler;
    }

    /// <summary>
    /// Only a bought set equal to this card's cached skillset updates the multiplier text.
    /// </summary>
    void OnBuySkillHandler(Character.SkillSet _skillSet) {
        if (skillset == _skillSet) {
            KoefX.text = "x" + (skillset.level + 1);
        }
    }

    public void CheckSkill() {
        UpdateInfo();
        SkillController.Instance.ChangeInformation(skillset);
        UpdateInfo();
    }

	public void UpdateInfo () {
        skillset = Player.GetCurrentFighterSkillSets().Find(o => o.skill == GetItem());
        Debug.LogFormat("updating info: myskill={0}; skillset={1}", GetItem().name, skillset);
        
        BaseName.text = "" + GetItem().GetBaseName;
        // Level 0 shows x1. Levels 0 and 1 show Buy; level 2 and above show Upgrade.
        KoefX.text = "x" + (skillset.level + 1);

        if (skillset.level < 2) {
            BuyBtn.SetActive(true);
            UpgradeBtn.SetActive(false);
        } else {
            BuyBtn.SetActive(false);
            UpgradeBtn.SetActive(true);
        }
    }
}
