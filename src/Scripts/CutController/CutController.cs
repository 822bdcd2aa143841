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
        Player.transform.position = new Vector3(RespawnRingPlayer.position.x, RespawnRingPlayer.position.y, RespawnRingPlayer.position.z);
        Player.transform.rotation = new Quaternion(RespawnRingPlayer.rotation.x, RespawnRingPlayer.rotation.y, RespawnRingPlayer.rotation.z, RespawnRingPlayer.rotation.w);
        Player.SetBool("InRing", true);
    }

    void RespEnemy()
    {
        if(EnemyGo)
        {
            Enemy.transform.position = new Vector3(RespawnRingEnemy.position.x, RespawnRingEnemy.position.y, RespawnRingEnemy.position.z);
            Enemy.transform.rotation = new Quaternion(RespawnRingEnemy.rotation.x, RespawnRingEnemy.rotation.y, RespawnRingEnemy.rotation.z, RespawnRingEnemy.rotation.w);
            Enemy.SetBool("InRing", true);
        }
        else
        {
            EnemyGo = true;
        }
    }

    public void EnterRingMethod()
    {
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
