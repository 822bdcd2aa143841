/*
 * At Start, sets the sibling Text to the Russian or English string according to
 * LanguageController; the text is not changed again afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localizator : MonoBehaviour
{
    public string English;
    public string Russian;
    Text thisText;

    void Awake()
    {
        thisText = GetComponent<Text>();
    }

    void Start()
    {
        if (LanguageController.Instance.Rus)
        {
            thisText.text = Russian;
        }
        else
        {
            thisText.text = English;
        }
    }

    void Update()
    {

    }

}
