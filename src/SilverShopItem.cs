using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop entry that shows a localized "+N Silver" label and its gold price. On Buy it exchanges
/// price gold for value silver.
/// </summary>
public class SilverShopItem : MonoBehaviour 
{
	public Text description;
	public Text priceText;
	public int price;
	public int value;

	private const string formatStringEn = "+ {0} Silver";
	private const string formatStringRu = "+ {0} Серебра";

	private string GetLocalizedStringFormat()
	{
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			return formatStringRu;
		}
		else
		{
			return formatStringEn;
		}
	}

	// Use this for initialization
	void Start () 
	{
		description.text = string.Format (GetLocalizedStringFormat(), value);
		priceText.text = price.ToString ("0");
	}

	public void Buy()
	{
		// When the gold balance is below the price, the purchase is ignored without feedback.
		if (Gold.currentValue >= price) {
			Gold.currentValue -= price;
			Silver.currentValue += value;
		}
	}
}
