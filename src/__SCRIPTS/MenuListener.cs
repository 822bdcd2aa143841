/*
 * Fades a full-screen black Image to opaque and back to cover menu screen changes. OnEnable
 * publishes the instance and stores half of Duration in the static timeChange, which is the length
 * of each half of the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuListener : MonoBehaviour {

    public static MenuListener Instance;
    public float Duration;
    public static float timeChange;
    public Image BlackScreen;
    void OnEnable() {
        Instance = this;
        timeChange = Duration / 2;
    }

    public void ChangeScreen() {
        StartCoroutine("LerpBlack");
    }

    /// <summary>
    /// The first loop raises alpha from 0 to 255 over Duration/2 and the second lowers it over the
    /// same time. The final assignment leaves the screen fully transparent, since the last frame's
    /// t stays under 1.
    /// </summary>
    IEnumerator LerpBlack() {
       
        var endTime = Time.time + (Duration / 2);
        Color32 Start = new Color32(0, 0, 0, 0);
        Color32 End = new Color32(0, 0, 0, 255);

        while (Time.time < endTime) {
            var t = (endTime - Time.time) / (Duration / 2);
            t = 1f - t;
            BlackScreen.color = Color32.Lerp(Start, End, t);
            yield return null;
        }
        
        endTime = Time.time + (Duration / 2);
        while (Time.time < endTime) {
            var t = (endTime - Time.time) / (Duration / 2);
            t = 1f - t;
            BlackScreen.color = Color32.Lerp(End, Start, t);
            yield return null;
        }
        BlackScreen.color = Start;
    }

    IEnumerator StartBlack() {
        var endTime = Time.time + 3;
        Color32 Start = new Color32(0, 0, 0, 255);
        Color32 End = new Color32(0, 0, 0, 0);

        while (Time.time < endTime) {
            var t = (endTime - Time.time) / 3;
            t = 1f - t;
            BlackScreen.color = Color32.Lerp(Start, End, t);
            yield return null;
        }
    }
}
