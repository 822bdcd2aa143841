/*
 * Background music player that survives scene loads. It picks a random clip from musicSource,
 * fades in to the saved "Volume" preference over 8 seconds, and schedules the next random track
 * for when the current clip's length has elapsed. It also plays clicks and saves volume changes.
 * Once the active scene is named "test", it fades out and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour {

	public static MusicController Instance;

	public AudioSource music;
	public AudioSource click;
    public AudioClip[] musicSource;

	/// <summary>
	/// Set once so that the fade-out and Destroy are started a single time only.
	/// </summary>
	private bool markedToDestroy;
	
	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
    }
	
	void Start ()
	{
        music.clip = musicSource[UnityEngine.Random.Range(0,musicSource.Length)];
        music.Play ();
		StartCoroutine (LerpMusic (0, PlayerPrefs.GetFloat ("Volume", 1), 8));
        Invoke("ChangeTrack", music.clip.length);
    }
	
	void Update ()
	{
		if (markedToDestroy) {
			return;
		}

		if (SceneManager.GetActiveScene().name == "test") {
			markedToDestroy = true;
			StartCoroutine (LerpMusic (music.volume, 0, 1));
			Destroy (gameObject, 1f);
		}
	}

    private void ChangeTrack()
    {
        music.clip = musicSource[UnityEngine.Random.Range(0, musicSource.Length)];
        music.Play ();
        Invoke("ChangeTrack", music.clip.length);
    }
	
	public void Click(){
		click.Play ();
	}

	public void ChangeVolume(float vol){
		music.volume = vol;
		click.volume = vol;
		PlayerPrefs.SetFloat ("Volume", vol);
		PlayerPrefs.Save ();
	}
	
	private IEnumerator LerpMusic (float startVol, float endVol, float duration)
	{
		float endTime = Time.time + duration;
		while ( Time.time < endTime )
		{
			float t = (endTime - Time.time)/duration;
			// t rises from near 0 toward 1. For example, a duration of 8 with 2 seconds left gives
			// t = 1 - 0.25 = 0.75.
			t = 1 - t;
			music.volume = Mathf.Lerp (startVol, endVol, t);
			yield return null;
		}
	}
}
