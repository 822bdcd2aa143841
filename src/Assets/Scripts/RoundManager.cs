/*
 * Counts round wins for a best-of-three fight in static fields that survive scene loads. Each
 * character's death credits the other side, and a second win fires Win or Lose. Otherwise the
 * round counter advances, NextRoundStarted fires and the RoundChange scene loads three seconds
 * later. ResetValues clears the counters between fights.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class RoundManager : MonoBehaviour
{
	public static int playerWins = 0;
    public static int enemieWins;
    public static int currentRound;

    public Character self;
    public Character enemie;

    public System.Action Win = () => { };
    public System.Action Lose = () => { };

    public UnityEvent NextRoundStarted;


    void Start()
    {
        // Winning marks the current stage of Player.currentMission as completed.
        Win += OnWinHandler;

		self.onDeath += EnemieWin;
        enemie.onDeath += PlayerWin;
    }

    void PlayerWin(BaseSkill skill)
    {
        playerWins++;
        // Two wins decide the match: after a 1-1 split, the next death ends it.
        if (playerWins >= 2)
        {
            Win();
        }
        else
        {
            NextRound();
        }
    }

    void EnemieWin(BaseSkill skill)
    {
        enemieWins++;
        if (enemieWins >= 2)
        {
            Lose();
        }
        else
        {
            NextRound();
        }
    }

    void OnWinHandler()
    {
        Player.currentMission.Complete(Player.currentMissionStageNum);
    }

    void NextRound()
    {
        currentRound++;
        NextRoundStarted.Invoke();
        // Invoke looks the method up by name, so renaming LoadNextRound stops the delayed load.
        Invoke("LoadNextRound", 3f);
    }

    void LoadNextRound()
    {
        SceneManager.LoadScene("RoundChange");
    }

    public static void ResetValues()
    {
        playerWins = 0;
        enemieWins = 0;
        currentRound = 0;
    }
}
