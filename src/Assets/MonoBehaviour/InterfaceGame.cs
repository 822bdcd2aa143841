using UnityEngine;
using UnityEngine.UI;

public class InterfaceGame : MonoBehaviour {

    /// <summary>
    /// Index 0 shows the fighter, index 1 the enemy.
    /// </summary>
    public Image[] Avatars;
    public Image[] EndPlayer;

    // Use this for initialization
    void Start () {
        // Player's currentFighter and currentEnemie must be set before Start runs.
        Avatars[0].sprite = Player.currentFighter.avatar;
        Avatars[1].sprite = Player.currentEnemie.avatar;
        foreach(Image i in EndPlayer) {
            i.sprite = Player.currentFighter.ImageFighter;
        }
    }
    
    // Update is called once per frame
    void Update () {
	
	}
}
