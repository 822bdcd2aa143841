using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Keeps a text label in sync with the silver balance through Silver.onValueChanged. When a tweener
/// is assigned, it also plays a scale tween whenever SkillController reports a failed purchase that
/// isn't a gold one.
/// </summary>
public class SilverVizualizer : MonoBehaviour 
{
	public Text value;

	public TweenScale tweener;

	private void OnEnable()
	{
		if (tweener) {
			StartCoroutine (WaitForSkillController ());
		}
		Silver.onValueChanged += UpdateInfo;
		UpdateInfo ();
	}

	/// <summary>
	/// Polls each frame because SkillController.Instance may not exist yet when this component is
	/// enabled.
	/// </summary>
	private IEnumerator WaitForSkillController()
	{
		while (SkillController.Instance == null) {
			yield return null;
		}
		SkillController.Instance.onFailedToBuy += TweenScale;
	}

	private void OnDisable()
	{
		if (tweener) {
			SkillController.Instance.onFailedToBuy -= TweenScale;
		}
		Silver.onValueChanged -= UpdateInfo;
	}

	private void UpdateInfo()
	{
		value.text = Silver.currentValue.ToString ("0");
	}
	
	private void TweenScale(bool gold)
	{
		if (gold)
			return;
		
		if (!tweener)
			return;
		
		tweener.enabled = true;
		tweener.ResetToBeginning();
		tweener.PlayForward();
	}
}
