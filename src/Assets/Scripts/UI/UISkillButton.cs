/*
 * Turns taps and holds on one on-screen button into skills. Releasing before the hold delay counts
 * as a click: successive clicks step from skill to betterSkill to bestSkill, each upgrade only if
 * the previous step's skill is still current, and a cooldown coroutine resets the count. Holding
 * past the delay with no clicks counted prepares holdSkill and fills the slider until a time read
 * from the skill's level, then uses it. The CanvasGroup alpha hides the button when the character
 * can't act or is busy with another skill, and a hidden button ignores presses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISkillButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Static flags let other code disable holds or clicks for every button at once.
    /// </summary>
    public static bool canHoldSkills = true;
    public static bool canDefaultSkills = true;

    CanvasGroup canGroup;

    public GameObject singleTapIndicator, doubleTapIndicator, tripleTapIndicator;
    public Transform holdIndicator;
    public AttackSkill.HitArea hitArea;

    public BaseSkill skill;
    public BaseSkill betterSkill, bestSkill;
    public BaseSkill holdSkill;
    public Slider slider;

    bool singleClicked { get { return clicksCount == 1; } }
    bool doubleClicked { get { return clicksCount == 2; } }
    bool tripleClicked { get { return clicksCount == 3; } }

    int clicksCount;
    bool isOpenSession;
    bool isHolding;
    float pressedTime;
    const float holdDelay = 0.15f;
    Coroutine cooldown;

    public void OnClick()
    {
        if (!canDefaultSkills)
            return;

        clicksCount += 1;
        // A fourth click or more also goes to OnThirdClick, until the cooldown resets the count.
        if (singleClicked)
            OnFirstClick();
		else if (doubleClicked)
			OnSecondClick();
		else 
			OnThirdClick();
	}

	private void OnEnable()
	{
		doubleTapIndicator.SetActive(false);
		tripleTapIndicator.SetActive(false);
		singleTapIndicator.SetActive(true);
		clicksCount = 0;

		// Taking damage ends an active hold as if the pointer were lifted.
		Controller.Instance.ch.onTakeDamage += ResetHold;
	}

	private void OnDisable()
	{
		if (Controller.Instance)
			Controller.Instance.ch.onTakeDamage -= ResetHold;
	}

	void ResetHold(BaseSkill skill)
	{
		if (isHolding)
			OnPointerUp(null);
	}

	void OnFirstClick()
	{
		doubleTapIndicator.SetActive(true);
		singleTapIndicator.SetActive(false);
		
		Controller.Instance.UseSkill(skill);

		cooldown = StartCoroutine(CoolDown(skill.GetLength()));
	}

	void OnSecondClick()
	{
		doubleTapIndicator.SetActive(false);
		tripleTapIndicator.SetActive(true);

		// Upgrades only if the first tap's skill is still current; otherwise only the indicators
		// and cooldown change.
		if (Controller.Instance.ch.currentSkill == skill)
			Controller.Instance.UseSkill(betterSkill);

		if (cooldown != null)
			StopCoroutine(cooldown);
		cooldown = StartCoroutine(CoolDown(betterSkill.GetLength()));
	}

	void OnThirdClick()
	{
		tripleTapIndicator.SetActive(false);
		if (Controller.Instance.ch.currentSkill == betterSkill)
			Controller.Instance.UseSkill(bestSkill);
	}

	IEnumerator CoolDown(float length)
	{
		length = 0.45f;
		float start = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < start + length)
		{
			float elapsed = Time.realtimeSinceStartup - start;
			// After 0.2 seconds the wait ends early as soon as the character animation is idle,
			// and the click count resets.
			if (elapsed > 0.2f && Controller.Instance.GetComponent<CharacterAnimation>().IsIdle())
				break;
			yield return null;
		}
		clicksCount = 0;

		doubleTapIndicator.SetActive(false);
		tripleTapIndicator.SetActive(false);
		singleTapIndicator.SetActive(true);

	}

	private void Start()
	{
		canGroup = GetComponent<CanvasGroup>();
	}

	public bool up;
	private void Update()
	{
		if (Application.isEditor)
		{
			if (up)
			{
				if (Input.GetKeyDown(KeyCode.I))
					OnPointerDown(null);
				if (Input.GetKeyUp(KeyCode.I))
					OnPointerUp(null);

			}
		}
		Character ch = Controller.Instance.ch;
		BaseSkill currentSkill = ch.currentSkill;

		// Visible only when the character can act and is idle or already in this button's first or
		// second skill.
		if (ch.canUseSkill
		   && (currentSkill == null
		   || currentSkill == skill
		   || currentSkill == betterSkill)
		  )
			canGroup.alpha = 1;
		else
			canGroup.alpha = 0;

		if (isHolding)
		{
			float timeToHold = GetTimeToHold();

			// With a hold time of 0.5 and 0.25 seconds elapsed, the slider shows 0.5. Past 0.5
			// seconds the hold skill fires once and the session closes, so the later pointer up
			// does nothing.
			float pressZeroDiff = (Time.time - pressedTime);
			float percentagePressDiff = pressZeroDiff / timeToHold;

			slider.value = percentagePressDiff;

			if (pressZeroDiff > timeToHold)
			{
				Controller.Instance.UseSkill(holdSkill);
				isOpenSession = false;
				isHolding = false;
				holdIndicator.gameObject.SetActive(false);
			}
		}
	}

	private float GetTimeToHold()
	{
		// Finds the character's level for this button's basic skill and reads that level's speed
		// as the hold duration.
		return skill.GetLevel<AttackSkill.AttackSkillLevelSetup>(Controller.Instance.ch.skillSets.Find(o => o.skill == skill).level).speed;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (canGroup.alpha < .5f) return;
		isOpenSession = true;
		// The hold timer starts at the press, but holding begins only after holdDelay; a quicker
		// release cancels it and counts as a click.
		pressedTime = Time.time;
		// start hold
		Invoke("SetHolding", holdDelay);
	}

	void SetHolding()
	{
		if (!canHoldSkills) return;
		// Holding is refused while a tap sequence is in progress.
		if (clicksCount != 0)
			return;

		isHolding = true;
		holdIndicator.gameObject.SetActive(true);
		Controller.Instance.ch.GetComponent<CharacterAnimation> ().PrepareSkill (holdSkill as AttackSkill);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (canGroup.alpha < .5f) return;
		if (!isOpenSession) return;
		isOpenSession = false;
		if (isHolding)
		{
			// Releasing a hold early uses no skill; the prepared animation is cancelled after a
			// short delay.
			isHolding = false;
			holdIndicator.gameObject.SetActive(false);
			// stop hold
			Invoke("DisableHolding", 0.01f);
		}
		else
		{
			CancelInvoke("SetHolding");
			// normal click
			OnClick();
		}
	}

	void DisableHolding()
	{
		Controller.Instance.ch.GetComponent<CharacterAnimation>().CancelPreparation(holdSkill as AttackSkill);
	}
}
