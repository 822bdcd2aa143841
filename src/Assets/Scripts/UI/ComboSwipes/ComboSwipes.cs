/*
 * Turns a full energy bar into a timed swipe prompt for a random super skill. When energy reaches
 * its maximum, a skill is chosen and a coroutine waits until the character can use it and the
 * enemy has no current skill. Then a direction message appears, time slows and pausing is blocked.
 * A matching swipe within the real-time limit uses the skill. A timeout, a correct swipe or the
 * fatality combo beginning all end in Interrupt, which restores time scale and pause, empties
 * energy and hides the messages.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class ComboSwipes : MonoBehaviour
{
	public GameObject swipeMessageUp, swipeMessageDown, swipeMessageRight;
	public float wainingForSwipeDuration = 2;

	[Serializable]
	public class ComboEvent : UnityEvent<SuperSkill> { }
	public ComboEvent onWaitForSuperMoveBegin, onWaitForSuperMoveEnd;

	SwipeDetector _detector;
	/// <summary>
	/// Cached lookup; the scene is searched again only while the cached reference is null or
	/// destroyed.
	/// </summary>
	SwipeDetector detector { get { if (!_detector) { _detector = FindObjectOfType<SwipeDetector>(); } return _detector; } }

	/// <summary>
	/// Any exception while reaching the controller's character yields null instead.
	/// </summary>
	Character character { get { try { return Controller.Instance.ch; } catch { return null; } } }

	SuperSkill currentSupSkill;
	SwipeDetector.SwipeDirection currentSwipeDirection;

	FatallityCombo _fac;
	FatallityCombo fac { get { if (!_fac) { _fac = FindObjectOfType<FatallityCombo>(); } return _fac; } }

	float wainingForSwipeStartTime;
	bool waitingForSwipe;

	private void OnEnable()
	{
		Time.timeScale = 1;
		GameOver.canPause = true;

		character.onEnergyGained += OnEnergyGained;
		detector.onSwipe += OnSwipe;
		detector.gameObject.SetActive(false);
        fac.onBegin.AddListener(Interrupt);
	}

	void OnDisable()
	{
		if (character)
			character.onEnergyGained -= OnEnergyGained;
		if (detector)
			detector.onSwipe -= OnSwipe;
		if (fac)
			fac.onBegin.RemoveListener(Interrupt);
	}

	void OnEnergyGained()
	{
		// The epsilon margin lets an energy value equal to the maximum count as full.
		if (character.energy >= character.maxEnergy - float.Epsilon)
		{
			WaitForSuperMove();
		}
	}

	void OnSwipe(SwipeDetector.SwipeDirection obj)
	{
		if (!waitingForSwipe)
			return;
		if (obj == currentSwipeDirection)
		{
			character.UseSkill(currentSupSkill);
		}
		else
		{
			// A wrong direction is ignored and the wait goes on until the time runs out.
			return;
		}

		Interrupt();
	}

	public void Interrupt()
	{
		GameOver.canPause = true;
		Time.timeScale = 1;
		// Energy is zeroed whether or not the skill was used, so the bar must fill again before
		// the next prompt.
		character.energy = 0;
		onWaitForSuperMoveEnd.Invoke(currentSupSkill);
		currentSupSkill = null;
		waitingForSwipe = false;
		StopAllCoroutines();
		HideSwipeMessage();
	}

	IEnumerator WaitForNoSkill(Action callback)
	{
		while (!character.CanUseSkill(currentSupSkill) || character.enemie.currentSkill != null)
			yield return null;
		callback();
	}

	public void WaitForSuperMove()
	{
		// A skill already waiting blocks a second selection while the bar stays full.
		if (currentSupSkill)
			return;
		List<SuperSkill> skils = SkillList.GetSuperSkills();
		int randomSkill = UnityEngine.Random.Range(0, skils.Count);
		currentSupSkill = skils[randomSkill];
		StartCoroutine(WaitForNoSkill(ActivateSuperMove));
	}

	void ActivateSuperMove()
	{
		ActivateSwipeMessage(currentSupSkill);
		onWaitForSuperMoveBegin.Invoke (currentSupSkill);
		waitingForSwipe = true;
		// Real time is used because the time scale is being lowered during the wait.
		wainingForSwipeStartTime = Time.realtimeSinceStartup;
		StartCoroutine(WaitForSwipe());
	}

	IEnumerator WaitForSwipe()
	{
		while (waitingForSwipe)
		{
			GameOver.canPause = false;
			// Each frame moves the scale halfway to 0.1: from 1 it goes to 0.55, 0.325, then
			// 0.2125, closing in on 0.1.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.1f, .5f);
			if (Time.realtimeSinceStartup > wainingForSwipeStartTime + wainingForSwipeDuration)
				Interrupt();
			yield return null;
		}
		GameOver.canPause = true;
		Time.timeScale = 1;
	}

	void ActivateSwipeMessage(SuperSkill skill)
	{
		// Half the time the prompt is a right swipe whatever the skill; otherwise the skill's hit
		// area picks up or down.
		bool dirRandom = UnityEngine.Random.Range(0, 100) < 50;
        if (dirRandom)
        {
            currentSwipeDirection = SwipeDetector.SwipeDirection.right;
            swipeMessageRight.SetActive(true);
        }
        else if (skill.hitArea == AttackSkill.HitArea.high)
        {
            currentSwipeDirection = SwipeDetector.SwipeDirection.up;
            swipeMessageUp.SetActive(true);
        }
        else if (skill.hitArea == AttackSkill.HitArea.low)
        {
            currentSwipeDirection = SwipeDetector.SwipeDirection.down;
            swipeMessageDown.SetActive(true);
        }
	}

	void HideSwipeMessage()
	{
		swipeMessageUp.SetActive(false);
		swipeMessageDown.SetActive(false);
		swipeMessageRight.SetActive(false);
	}
}
