/*
 * Cycles background sprites by fading the first of two stacked images in and out. Every timeBack
 * seconds the sign of choice flips and a fade of Duration seconds starts. When the fade ends, the
 * next sprite from Container goes into CurImage[0] if it has just faded out, or into CurImage[1]
 * if CurImage[0] has just faded back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackWindowAnim : MonoBehaviour {

    [Header("Закидываем в контейнер все изображения которые будут чередоваться.")]
    public Sprite[] Container;

    [Header("Длительность смены бэкграунда:")]
    public float timeBack;

    public Image[] CurImage = new Image[2];

    [Header("Длительность плавного перехода:")]
    public float Duration = 1.0f;

    /// <summary>
    /// num starts at 2, so with three sprites the loaded order is 2, 0, 1, 2 and so on; choice
    /// alternates between -1 and 1.
    /// </summary>
    private int num = 2, choice = 1;

    void Start() {
        InvokeRepeating("BackAlpha", timeBack, timeBack);
    }   

    void BackAlpha() {
        choice *= -1;
        StartCoroutine("Lerp");
    }

    IEnumerator Lerp() {
        var cacheItem = CurImage[0];
        var endTime = Time.time + Duration;
        Color Start = Color.white;
        Color End = Color.clear;

        while (Time.time < endTime) {
            var t = (endTime - Time.time) / Duration;
            t = 1f - t;

            if (choice < 0)
                cacheItem.color = Color32.Lerp(Start, End, t);
            else
                cacheItem.color = Color32.Lerp(End, Start, t);
            
            yield return null;
        }

        if (choice < 0)
            CurImage[0].sprite = Container[num];
        else
            CurImage[1].sprite = Container[num];

        num++;
        if (num > Container.Length - 1)
            num = 0;
    }

    void ChangeBack() {
        
    }

	// Update is called once per frame
	void Update () {
	
	}
}
