/*
 * Each time the object starts or is enabled, fades a full-screen black image to clear over
 * duration, then deactivates the image when the fade is done.
 */
using UnityEngine.UI;
using UnityEngine;

public class FadeIn : MonoBehaviour
{
    public float duration;
    public Image blackScreen;

    void Start()
    {
        OnEnable();
    }

    void OnEnable()
    {
        blackScreen.gameObject.SetActive(true);
        blackScreen.color = Color.black;
        // The true flag makes the fade ignore time scale.
        blackScreen.CrossFadeAlpha(0f, duration, true);
        Invoke("Hide", duration);
    }

    void Hide()
    {
        blackScreen.gameObject.SetActive(false);
    }
}
