using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimateMonitor : MonoBehaviour
{
	public Image Cur = null; // Компонент Image, на котором будем крутить анимацию
	public float TimeBetween; // Время между кадрами
	public Sprite[] Frames = null; // Массив кадров анимации.

	void Start()
	{
		StartCoroutine("Check");
	}

	/// <summary>
	/// Ping-pong loop: with 3 frames it shows 0,1,2,2,1,0,0,1, so end frames hold twice as long.
	/// </summary>
	IEnumerator Check()
	{
		for (int i = 0; i < Frames.Length; i++)
		{
			Cur.sprite = Frames[i];
			yield return new WaitForSeconds(TimeBetween);
		}
		StartCoroutine("Reverse"); // После проигрывания анимации запускаем проигрывание в обратую сторону
	}

	IEnumerator Reverse()
	{
		for (int i = Frames.Length - 1; i >= 0; i--)
		{
			Cur.sprite = Frames[i];
			yield return new WaitForSeconds(TimeBetween);
		}
		StartCoroutine("Check"); // Проигрываем анимацию
	}
}
