/*
 * Shows the gold balance, refreshed on Gold.onValueChanged. If a tweener is assigned, it also
 * plays a scale tween whenever the skill controller reports a failed purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldVizualizer : MonoBehaviour
{
    public Text value;

    public TweenScale tweener;

    void OnEnable()
    {
        if (tweener)
        {
            // SkillController.Instance may not exist yet at enable time, so the subscription waits
            // frame by frame until it does.
            StartCoroutine(WaitForSkillController());
        }
        Gold.onValueChanged += UpdateInfo;
        UpdateInfo();
    }

    IEnumerator WaitForSkillController()
    {
        while (SkillController.Instance == null)
        {
            yield return null;
        }
        SkillController.Instance.onFailedToBuy += TweenScale;
    }

    void OnDisable()
    {
        if (tweener && SkillController.Instance)
        {
            SkillController.Instance.onFailedToBuy -= TweenScale;
        }
        Gold.onValueChanged -= UpdateInfo;
    }

    void UpdateInfo()
    {
        value.text = Gold.currentValue.ToString("0");
    }

    void TweenScale(bool gold)
    {
        // Only failures flagged with true trigger the tween.
        if (!gold)
            return;

        if (!tweener)
            return;

        tweener.enabled = true;
        // Resetting first lets a repeated failure replay the tween from its start.
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }
}
