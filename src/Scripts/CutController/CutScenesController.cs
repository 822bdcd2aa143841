/*
 * Times the intro cutscene with Invoke. ResetStart turns on the CamerasMove rigs one at a time;
 * the player walks in at 11.3 s and is parked at 20 s. The same schedule then replays for the
 * enemy and ends on FinalCam, a loading logo and the RoundChange scene. The flags isPlayer and
 * isEnemy choose which fighter's phase runs, and curCam steps through CamerasMove, so the calls
 * depend on this order.
 */
using UnityEngine;

public class CutScenesController : MonoBehaviour
{
    [Header("Cameras:")]
    public GameObject[] CamerasMove;
    public GameObject[] CamerasAroundRing;
    
    [Header("Fighters:")]
    public Transform[] SpawnFighter;
   
    public GameObject Player;
    public GameObject Enemy;
    public Transform TargetEnemy;
    public SimpleLookAt sl;

    [Header("Animation UI:")]
    public GameObject Back;
    public GameObject LogoLoad;
    public GameObject VersusCam;
    public GameObject FinalCam;

    /// <summary>
    /// Index of the next camera to show; every ResetStart advances it by one.
    /// </summary>
    int curCam;

    bool isEnemy;
    bool isPlayer = true;

	/// <summary>
	/// ResetStart runs once now, and StartCamerasAction queues three more at 12, 16 and 20 s, so a
	/// phase uses four cameras.
	/// </summary>
	void Start () {
        ResetStart();
        StartCamerasAction();
        Player.GetComponent<Animator>().SetBool("Stand", true);
        // Integer Random.Range excludes the upper bound, so ChoiceStand is 1, 2 or 3.
        Player.GetComponent<Animator>().SetInteger("ChoiceStand", Random.Range(1, 4));
    }


    void GoPlayer()
    {
        Player.GetComponent<TweenPosition>().PlayForward();
        Player.GetComponent<Animator>().SetBool("Stand", false);
        InterfaceCut.Instance.NameOn(true);
    }

    void GoEnemy()
    {
        isPlayer = false;
        Enemy.GetComponent<TweenPosition>().PlayForward();
        Enemy.GetComponent<Animator>().SetBool("Stand", false);
        InterfaceCut.Instance.NameOn(false);
    }

    /// <summary>
    /// Resets curCam to 0 and sets isEnemy, so the next ResetStart shows VersusCam once and clears
    /// the flag. The two invokes 6 s later rerun the camera schedule for the enemy.
    /// </summary>
    void ChangeStatePlayer()
    {
        Player.GetComponent<Animator>().SetBool("Stand", true);
        Player.GetComponent<TweenPosition>().enabled = false; 
        Player.transform.SetParent(SpawnFighter[0]);      
        Player.transform.localPosition = Vector3.zero;
        Player.transform.rotation = Quaternion.identity;
        curCam = 0;
        isPlayer = false;
        isEnemy = true;
        sl.Target = TargetEnemy;

        Invoke("ResetStart", 6f);
        Invoke("StartCamerasAction", 6f);       
    }

    /// <summary>
    /// Ends the enemy phase: all move cameras go off, FinalCam comes on and StartGame follows 3 s
    /// later.
    /// </summary>
    void ChangeStateEnemy()
    {
        Enemy.GetComponent<Animator>().SetBool("Stand", true);
        Enemy.GetComponent<TweenPosition>().enabled = false;
        Enemy.transform.position = SpawnFighter[1].position;

        foreach (GameObject item in CamerasMove)
        {
            item.SetActive(false);
        }

        FinalCam.SetActive(true);
        Invoke("StartGame", 3f);
    }

    /// <summary>
    /// Turns off every move camera, then shows CamerasMove[curCam] or VersusCam. curCam must stay
    /// below the array length, so four calls per phase need at least four cameras.
    /// </summary>
    void ResetStart()
    {
        foreach (GameObject item in CamerasMove)
        {
            item.SetActive(false);
        }

        if(isPlayer)
        {
            CamerasMove[curCam].SetActive(true);

        }else if (isEnemy)
        {
            VersusCam.SetActive(true);
            isEnemy = false;
        }
        else
        {
            CamerasMove[curCam].SetActive(true);
        }
        curCam++;
    }

    void StartCamerasAction()
    {
        Invoke("ResetStart", 12f);
        Invoke("ResetStart", 16f);
        Invoke("ResetStart", 20f);

        if (isPlayer)
        {
            Invoke("GoPlayer", 11.3f);
            Invoke("ChangeStatePlayer", 20f);
            
        }else
        {
            Enemy.SetActive(true);
            Enemy.GetComponent<Animator>().SetBool("Stand", true);
            Enemy.GetComponent<Animator>().SetInteger("ChoiceStand", Random.Range(1, 4));
            Invoke("GoEnemy", 11.3f);
            Invoke("ChangeStateEnemy", 20f);
        }
    }

    /// <summary>
    /// Shows the loading backdrop and plays the logo's scale tween, then loads RoundChange 5 s
    /// later.
    /// </summary>
    public void StartGame()
    {
        Back.SetActive(true);
        LogoLoad.SetActive(true);
        LogoLoad.GetComponent<TweenScale>().PlayForward();
        Invoke("LoadGame", 5.0f);
    }

    void LoadGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("RoundChange");
    }
}
