/*
 * Shows the chosen skill's name, description and next-level silver and gold prices, and buys that
 * level when both balances cover it. A purchase deducts both prices, raises the level, saves the
 * player, tells onBuySkill and refreshes the display. ChangeInformation must run before Buy, which
 * does nothing without a current skill.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour
{
	public static SkillController Instance;

	public Text SkillName, Description, SilverPrice, GoldPrice;

	public System.Action<bool> onFailedToBuy = ( bool gold ) => { };
	public System.Action<Character.SkillSet> onBuySkill = ( Character.SkillSet skillSet ) => { };

	Character.SkillSet current;

	void Awake()
	{
		Instance = this;
	}

	public void ChangeInformation( Character.SkillSet skillSet )
	{
		current = skillSet;
		SkillName.text = skillSet.skill.GetBaseName;
		Description.text = skillSet.skill.GetDescription;

		var next = GetNextLevel();
		SilverPrice.text = next != null ? next.silverPrice.ToString( "0" ) : string.Empty;
		GoldPrice.text = next != null ? next.goldPrice.ToString( "0" ) : string.Empty;
	}

	BaseSkill.BaseSkillLevelSetup GetNextLevel()
	{
		var now = current.skill.GetLevel<BaseSkill.BaseSkillLevelSetup>( current.level );
		var next = current.skill.GetLevel<BaseSkill.BaseSkillLevelSetup>( current.level + 1 );
		// When the level after the current one comes back as the same object, the skill has no
		// higher level. Null then blanks both prices and makes Buy return early.
		return next == now ? null : next;
	}

	public void Buy()
	{
		if( current == null ) return;

		var next = GetNextLevel();
		if( next == null ) return;

		// Silver is checked first, so when both balances are short the callback gets false.
		// Nothing is deducted unless both prices are covered.
		if( Silver.currentValue < next.silverPrice )
		{
			onFailedToBuy( false );
			return;
		}
		if( Gold.currentValue < next.goldPrice )
		{
			onFailedToBuy( true );
			return;
		}

		Silver.currentValue -= next.silverPrice;
		Gold.currentValue -= next.goldPrice;
		current.level++;
		Player.Save();

		onBuySkill( current );
		ChangeInformation( current );
	}
}
