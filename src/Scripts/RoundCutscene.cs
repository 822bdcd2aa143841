/*
 * Round intro scene. It shows the object for RoundManager.currentRound and plays one of three
 * random round animations. LoadGame turns on the fader and loads the "test" scene 2 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoundCutscene : MonoBehaviour {

    public GameObject fader;
    public GameObject[] rounds;
    public Animator anim;
    // Use this for initialization
    void Start () {
        SetActiveRounds(RoundManager.currentRound);
        int maxRound = 3;

        // The upper bound is exclusive, so the trigger is round_0, round_1 or round_2.
        int rand = Random.Range(0, maxRound);

        Debug.Log(rand);

        anim.SetTrigger("round_" + rand);
	}
	
    void SetActiveRounds(int r)
    {
        // Exactly one entry is active when currentRound is a valid index, and none otherwise.
        for(int i  =0; i < rounds.Length; i++)
        {
            rounds[i].SetActive(r == i);
        }
    }
	public void LoadGame () {
        fader.SetActive(true);
        Invoke("ReallyLoad", 2f);
    }

    void ReallyLoad()
    {
        SceneManager.LoadScene("test");
    }
}
