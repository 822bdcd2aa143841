/*
 * Plays a random punch clip whenever the assigned character deals or takes damage. It also
 * crossfades two sources by health: Normals follows the HP slider value and Screams follows its
 * complement.
 */
using UnityEngine;

public class GamePlaySounds : MonoBehaviour 
{
	public static GamePlaySounds Instance;
    public AudioSource Screams;
    public AudioSource Normals;
    public AudioSource Punch;
    public AudioClip[] clipsPunch;

    public HPBar hp;
    public Character character;
	
	// Use this for initialization
	void Start ()
    {
		Instance = this;
        character.onDoDamege += PunchSound;
        character.onTakeDamage += PunchSound;
	}

    private void FixedUpdate()
    {
        Normals.volume = hp.slider.value;
        // For example, a slider value of 0.25 gives Normals 0.25 and Screams 0.75.
        Screams.volume = 1-hp.slider.value;
    }

    public void PunchSound(BaseSkill item)
    {
        int _rand = UnityEngine.Random.Range(0, clipsPunch.Length);

        Punch.Stop();
        Punch.clip = clipsPunch[_rand];
        Punch.Play();
    }

}
