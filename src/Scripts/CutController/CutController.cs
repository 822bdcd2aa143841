/*
 * Drives the ring-entry cutscene. A trigger volume calls EnterRingMethod, which fires the static
 * OnEnter event to move the fighters to their ring spawn points. Animator state behaviours call
 * SpawnEnemy, and call WaitLoad, which loads the RoundChange scene after 4 s. Instance is set in
 * Awake, so the last controller to wake replaces any earlier one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutController : MonoBehaviour
{
    public delegate void EnterRing();
    public static event EnterRing OnEnter;

    public static CutController Instance;

    public GameObject PlayerObj;
    public GameObject EnemyObj;
    public Transform RespawnRingPlayer;
    public Transform RespawnRingEnemy;

    Animator Player;
    Animator Enemy;

    bool EnemyGo;

    void Awake () {
        Instance = this;
        Player = PlayerObj.GetComponent<Animator>();
        Enemy = EnemyObj.GetComponent<Animator>();

        // These are subscriptions to a static event, so OnDestroy must remove them or a destroyed
        // controller would still be called.
        OnEnter += RespPlayer;
        OnEnter += RespEnemy;
    }

    void OnDestroy () {
        OnEnter -= RespPlayer;
        OnEnter -= RespEnemy;
    }

    void Update ()
    {
	}

    void RespPlayer()
    {
        Player.transform.position = RespawnRingPlayer.position;
        Player.transform.rotation = RespawnRingPlayer.rotation;
        Player.SetBool("InRing", true);
    }

    /// <summary>
    /// The first OnEnter only arms EnemyGo; the enemy is placed in the ring from the second OnEnter
    /// on.
    /// </summary>
    void RespEnemy()
    {
        if(EnemyGo)
        {
            Enemy.transform.position = RespawnRingEnemy.position;
            Enemy.transform.rotation = RespawnRingEnemy.rotation;
            Enemy.SetBool("InRing", true);
        }
        else
        {
            EnemyGo = true;
        }
    }

    public void EnterRingMethod()
    {
        // The event is static, so this runs the handlers of every subscribed controller, not only
        // this one.
        OnEnter();
    }

    public void SpawnEnemy()
    {
        EnemyObj.SetActive(true);
    }

    public void WaitLoad()
    {
        Invoke("Load", 4.0f);
    }

    void Load()
    {
        SceneManager.LoadScene("RoundChange");
    }
}
