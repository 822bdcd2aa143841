/*
 * Shop entry for energy. Start writes the price and a localized "+N energy" label. Buy spends Gold
 * to call Energy.Increase, or raises onInsufficientGold when the balance is too low.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyPack : MonoBehaviour
{
    public int price;
    public int increase;
    public Text priceText;
    public Text increaseText;

    public UnityEngine.Events.UnityEvent onInsufficientGold;

    const string increaseFormatStringRu = "+ {0} энергии";
    const string increaseFormatStringEn = "+ {0} energy";

    string increaseFormatString
    {
        get
        {
            // A Russian system language selects the Russian format; every other language uses
            // English.
            return Application.systemLanguage == SystemLanguage.Russian
            ? increaseFormatStringRu
            : increaseFormatStringEn;
        }
    }

    void Start()
    {
        priceText.text = price.ToString("0");
        increaseText.text = string.Format(increaseFormatString, increase);
    }

    public void Buy()
    {
        if(Gold.currentValue >= price)
        {
            // Gold is deducted before energy is added, and both setters save PlayerPrefs at once.
            Gold.currentValue -= price;
            Energy.Increase(increase);
        }
        else
        {
            onInsufficientGold.Invoke();
        }
    }
}
