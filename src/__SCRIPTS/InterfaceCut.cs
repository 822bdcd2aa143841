/*
 * Slides in a name banner for the player's or the enemy's fighter and, six seconds later, plays
 * the same tween backward to hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceCut : UnityEngine.MonoBehaviour {

    public static InterfaceCut Instance;
    public TweenTransform tt;
    public Text NameFighter;

    void Start () {
	    Instance = this;
	}

    public void NameOn(bool isPlayer) {
        tt.PlayForward();
        if (isPlayer)
            NameFighter.text = "" + Player.currentFighter.figherNameLocal;
        else
            NameFighter.text = "" + Player.currentEnemie.figherNameLocal;
        Invoke("Reset", 6);
    }

    void Reset() {
        tt.PlayReverse();
    }
}
