/*
 * Keeps a fighter facing and spaced from its opponent along the world X axis. Every frame, Update
 * feeds the distance error into the Animator's moving parameter and forces the rotation. Skill
 * starts nudge that parameter or teleport to a skill's attack distance, and animator state
 * behaviours call LerpToDistance and ResetPosition. The side a fighter stands on depends on
 * whether it is the character held by Controller.Instance.
 */
using UnityEngine;
using System.Collections;

public class CharacterPositionHandler : MonoBehaviour {

    /// <summary>
    /// Each of these components is looked up on first use and then cached.
    /// </summary>
    public Animator animator {
        get {
            if (_animator == null) {
                _animator = GetComponent<CharacterAnimation>().anim;
            }
            return _animator;
        }
    }
    public Character character {
        get {
            if (_character == null) {
                _character = GetComponent<Character>();
            }
            return _character;
        }
    }
    public CharacterPositionHandler enemie {
        get {
            if (_enemie == null) {
                _enemie = character.enemie.GetComponent<CharacterPositionHandler>();
            }
            return _enemie;
        }
    }

    private const float maxDistance = 4;
    private Animator _animator;
    private Character _character;
    private CharacterPositionHandler _enemie;
    private Vector3 startPos;


    void Start () {
        character.onUseSkill+=Character_OnUseSkill;
        var winCam = FindObjectOfType<WinCamera>();
        // A WinCamera must exist in the scene; when its animation ends, the fighter snaps back to
        // the standard attack distance.
        winCam.onEndAnimation+=OnEndAnimation;
        startPos = transform.position;
	}

    void Character_OnUseSkill(BaseSkill obj)
    {
        // The type checks are independent, so a skill matching several of them runs each action in
        // turn.
        if (obj is BlockSkill) {
            StepBackward();
        }
        if (obj is AttackSkill) {
            StepForward();
        }
        if (obj is SuperSkill) {
            TeleportToDistance((obj as SuperSkill).distanceToAttack);
        }
        if (obj is FatallitySkill) {
            TeleportToDistance((obj as FatallitySkill).distanceToAttack);
        }
    }

    void OnEndAnimation () {
        TeleportToDistance (Character.distanceToAttack);
    }

    void Update () {
        float distance = Vector3.Distance(transform.position, enemie.transform.position);
        // Example: at distance 2.0 the input is 0.58, which is doubled to 1.16; at distance 1.3 it
        // is -0.12, doubled to -0.24.
        Move((distance-Character.distanceToAttack+0.1f));
        FixRotation();
        // A fighter closer than 0.5 units is pushed straight back to 0.5.
        if (distance < 0.5f) {
            TeleportToDistance (0.5f);
        }
    }

    void Move (float dir) {
        if (dir>0.71f) {
            dir = 1;
        } else if (dir < -0.71f) {
            dir = -1;
        } else {
            dir *= 2;
        }
        animator.SetFloat("moving",dir);
    }

    public void TeleportToDistance (float distance) {
		var pos = enemie.transform.position;
		if (Controller.Instance.ch == character) {
			// The controlled character is placed at lower X than the enemy, and the other fighter
			// at higher X.
			pos -= Vector3.right * distance;
		} else {
			pos += Vector3.right * distance;
		}
			
		transform.position = pos;
	}

    public void LerpToDistance(float distance, float time)
    {
        // Requested distances are capped at 4 units before the target point is computed.
        if (distance > maxDistance)
        {
            distance = maxDistance;
        }
        Vector3 pos = enemie.transform.position;
        if (Controller.Instance.ch == character)
        {
            pos -= Vector3.right * distance;
        }
        else
        {
            pos += Vector3.right * distance;
        }

        StartCoroutine(LerpToDistanceRoutine(distance, time, pos));
    }

    IEnumerator LerpToDistanceRoutine(float distance, float time, Vector3 toPos)
    {
        float start = Time.unscaledTime;
        float end = Time.unscaledTime + time;
        Vector3 startPost = transform.position;
        while (Time.unscaledTime < end)
        {
            // Unscaled time makes the move finish in real seconds whatever the timeScale; t runs
            // from 0 to 1, and the final assignment lands exactly on the target.
            var t = (Time.unscaledTime - start) / time;
            transform.position = Vector3.Lerp(startPost, toPos, t);
            yield return null;
        }
        transform.position = toPos;
    }


	public void ResetPosition()
	{
		transform.position = startPos;
	}

    private void FixRotation()
    {
        if (Controller.Instance.ch == character)
        {
            transform.rotation = Quaternion.Euler(0, 90, 0);
        } else {
            transform.rotation = Quaternion.Euler(0, -90, 0);
        }
    }

    private void StepForward()
    {
        Move(1);
    }

    private void StepBackward()
    {
        Move(-1);
    }
}
