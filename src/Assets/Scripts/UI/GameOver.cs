/*
 * Drives the end-of-round and pause screens. On start it sets the reward and retry texts to
 * Russian or English by system language and subscribes to the round manager. A new round shows the
 * black screen. A loss or win hides the game panels and, after Interval seconds, opens the end or
 * win panel; a win also adds the mission stage's silver and gold rewards. The static canPause flag
 * is shared with scripts that clear it during slowed-time sequences, and Pause does nothing while
 * it is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	const string trophy_ru = "НАГРАДА";
	const string trophy_en = "REWARD";
	const string fail_ru = "Неплохо, попробуйте еще раз";
	const string fail_en = "Not bad, try again";

	public static bool canPause = true;

	public RoundManager roundManager;
	public GameObject[] gamePanels;
	public GameObject Panel;
	public GameObject EndUI;
	public GameObject WinUI;
	public Image blackscreen;
	public GameObject PauseWidget;

	public Text trophy, fail, winSilver, winGold;

	/// <summary>
	/// Records which result happened, so the delayed ShowMenu opens the matching panel.
	/// </summary>
	bool fall;
    [Header("Через сколько показываем окно.")]
    public float Interval = 2f;

	// Use this for initialization
	void Start ()
	{
		trophy.text = Application.systemLanguage == SystemLanguage.Russian ? trophy_ru : trophy_en;
		fail.text = Application.systemLanguage == SystemLanguage.Russian ? fail_ru : fail_en;

        roundManager.NextRoundStarted.AddListener(FadeToBlack);
        roundManager.Lose += ShowGameOver;
		roundManager.Win += ShowWin;
	}

    void FadeToBlack()
    {
        blackscreen.gameObject.SetActive(true);
    }

	void ShowGameOver()
	{	
        foreach (GameObject g in gamePanels)
        {
            g.SetActive(false);
        }
        fall = true;
        // Invoke counts scaled time, so the delay stretches if the time scale is lowered.
        Invoke ("ShowMenu", Interval);
	}
		
	void ShowMenu()
	{
		Panel.SetActive(true);
		if (fall)
			EndUI.SetActive(true);
		else
			WinUI.SetActive(true);
	}

	void ShowWin()
	{
		Silver.currentValue += Player.currentMissionStage.rewardSilver;
		Gold.currentValue += Player.currentMissionStage.rewardGold;

		winSilver.text = Player.currentMissionStage.rewardSilver.ToString("N0");
		winGold.text = Player.currentMissionStage.rewardGold.ToString("N0");

		foreach(GameObject g in gamePanels)
		{
			if (g != null)
				g.SetActive(false);
		}
		fall = false;
        Invoke ("ShowMenu", Interval);
	}

	public void Restart()
	{
		RoundManager.ResetValues();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void ResumeButton()
	{
		// Once a result panel is open, this button goes to the loading scene instead of resuming
		// play.
		if (WinUI.activeSelf || EndUI.activeSelf)
		{
			RoundManager.ResetValues();
			SceneManager.LoadScene("Loading");
		}
		else 
			Resume();
	}

	public void Pause()
	{
		if (!canPause)
			return;
		
		Panel.SetActive(true);
		PauseWidget.SetActive(true);
		// A time scale of zero freezes scaled time until Resume or Menu sets it back to 1.
		Time.timeScale = 0f;
	}

	public void Resume()
	{
		Time.timeScale = 1f;
		Panel.SetActive(false);
		PauseWidget.SetActive(false);
	}

	public void Menu()
	{
		Time.timeScale = 1f;
		RoundManager.ResetValues();
		SceneManager.LoadScene("Loading");
	}
}
