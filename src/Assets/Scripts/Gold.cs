/*
 * Saved gold balance in PlayerPrefs, starting at 10 when nothing is saved; each assignment saves
 * at once and raises onValueChanged for displays.
 */
using UnityEngine;

public static class Gold
{
    const int startValue = 10;

    public static int currentValue
    {
        get
        {
            return PlayerPrefs.GetInt("Gold.currentValue", startValue);
        }
        set
        {
            PlayerPrefs.SetInt("Gold.currentValue", value);
            PlayerPrefs.Save();
            onValueChanged();
        }
    }

    public static System.Action onValueChanged = () => { };
}
