/*
 * Shop card for a locked fighter: the card destroys itself if the fighter is already owned. Buy
 * spends Gold, marks the fighter available and re-runs Start so the card disappears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FighterCard : MonoBehaviour {
	public Fighter fighter;
	public Text priceText;
	public Text nameText;

	public UnityEvent onInsufficientGold;

	void Start()
	{
		if (fighter.isAvailableToPlayer) {
            Destroy(gameObject);
		} else {
			nameText.text = fighter.figherNameLocal;
			priceText.text = fighter.price.ToString ("0");
		}
	}

	public void Buy () {
		if (Gold.currentValue >= fighter.price) {
			Gold.currentValue -= fighter.price;
			fighter.isAvailableToPlayer = true;
			Start ();
		} else {
			onInsufficientGold.Invoke ();
            SkillController.Instance.onFailedToBuy.Invoke(true);
		}
	}
}
