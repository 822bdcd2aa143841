/*
 * Shows energy as text, refreshed through Energy.onValueChanged while enabled. A fill image,
 * polled each frame, tracks progress toward the next unit and stays full at the cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyVizualizer : MonoBehaviour
{
    public Text value;
    public Text maxValue;

    public Image fill;

    void OnEnable()
    {
        Energy.onValueChanged += UpdateInfo;
        // Immediate refresh so the text is right before the first change event arrives.
        UpdateInfo();
    }

    void OnDisable()
    {
        Energy.onValueChanged -= UpdateInfo;
    }

    void UpdateInfo()
    {
        value.text = Energy.currentValue.ToString("0");
        maxValue.text = Energy.maxValue.ToString("0");
    }

    void Update()
    {
        if(Energy.currentValue < Energy.maxValue)
            fill.fillAmount = Energy.GetPercentage();
        else
            fill.fillAmount = 1f;
    }
}
