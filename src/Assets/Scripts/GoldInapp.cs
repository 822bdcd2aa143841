/*
 * Purchase entry that shows a localized "+N Gold" label and adds that amount to the saved balance
 * when AddGold is called. A Russian system language selects the Russian format, and others get
 * English.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldInapp : MonoBehaviour
{
    const string formatStringEn = "+ {0} Gold";
    const string formatStringRu = "+ {0} Золота";
    public Text description;

    public int value;

    void Start()
    {
        description.text = string.Format(GetLocalizedStringFormat(), value);
    }

    public void AddGold()
    {
        Gold.currentValue += value;
    }

    string GetLocalizedStringFormat()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            return formatStringRu;
        return formatStringEn;
    }
}
