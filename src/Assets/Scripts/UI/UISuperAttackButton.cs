/*
 * Fades the super-attack image in or out over 0.1 seconds, depending on whether energy meets the
 * super skill's cost at its learned level. It checks at start and on each energy gain; Attack uses
 * that skill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISuperAttackButton : MonoBehaviour
{
	Image img;
	SuperSkill skill;
	int level;

	void Start()
	{
		img = GetComponent<Image>();
		skill = Player.currentFighter.GetSuperAttack();
		level = Controller.Instance.ch.skillSets.Find(o => o.skill == skill).level;

		Controller.Instance.ch.onEnergyGained += OnEnergyGained;
		OnEnergyGained();
	}

	private void Update()
	{
		if (Application.isEditor && Input.GetKeyDown(KeyCode.Space))
		{
			Attack();
		}
	}

	void OnEnergyGained()
	{
		if (Controller.Instance.ch.energy >= skill.GetLevel<AttackSkill.AttackSkillLevelSetup>(level).requireEnergy)
		{
			img.CrossFadeAlpha(1, .1f, true);
		}
		else
		{
			img.CrossFadeAlpha(0, .1f, true);
		}
	}

	public void Attack()
	{
		Controller.Instance.ch.UseSkill(skill);
	}
}
