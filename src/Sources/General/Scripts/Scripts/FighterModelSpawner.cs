/*
 * On Awake, instantiates the model of the current player fighter or enemy, picking a random one
 * from Player if none is set, and parents it under this object. It can copy that side's saved
 * skill sets into the Character here. It then moves the model's avatar onto this object's Animator
 * and destroys the model's own Animator, so one Animator drives the model.
 */
using UnityEngine;

public class FighterModelSpawner : MonoBehaviour
{

    public bool isPlayer;
    public bool AddCharacterInfo;
    public GameObject model { get; private set; }

    void Awake()
    {
        // The player side is chosen either by the flag or by a Controller component on this
        // object.
        if (isPlayer || GetComponent<Controller>()) {
            if (Player.currentFighter != null)
            {
                model = Instantiate(Player.currentFighter.model);
            }
            else
            {
                Player.currentFighter = Player.GetRandomPlayer();
                model = Instantiate(Player.currentFighter.model);
            }

            if (AddCharacterInfo) {
                var characterInfo = Player.GetCurrentFighterSkillSets();
                if (characterInfo != null)
                {
                    var character = GetComponent<Character>();
                    if (character)
                    {
                        character.skillSets = characterInfo;
                    }
                }
            }
        }
        else
        {
            if (Player.currentEnemie != null)
            {
                model = Instantiate(Player.currentEnemie.model);
            }
            else
            {
                Player.currentEnemie = Player.GetRandomEnemie();
                model = Instantiate(Player.currentEnemie.model);
            }

            if (AddCharacterInfo)
            {
                var characterInfo = Player.GetCurrentEnemieSkillSets();
                if (characterInfo != null)
                {
                    var character = GetComponent<Character>();
                    if (character)
                    {
                        character.skillSets = characterInfo;
                    }
                }
            }
        }
        model.transform.SetParent(transform, false);
        MoveAnimator(GetComponent<Animator>(), model.GetComponent<Animator>());
    }


    void MoveAnimator(Animator self, Animator target)
    {
        // Rebind makes this Animator pick up the new avatar and the model's bones; the model is
        // then recentred on this object.
        self.avatar = target.avatar;
        Destroy(target);
        self.Rebind();
        model.transform.localPosition = Vector3.zero;
    }

}
