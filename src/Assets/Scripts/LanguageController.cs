/*
 * Singleton kept across scenes that records whether the system language is Russian. Instance
 * creates the object on first access. AddComponent runs Awake at once, and Awake stores the
 * instance, so the getter returns the new component. Any later copy destroys its own GameObject.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    private static LanguageController _instance;
    public static LanguageController Instance
    {
        get
        {
            if (!_instance)
            {
                new GameObject("_LanguageController").AddComponent<LanguageController>();
            }
            return _instance;
        }
    }

    public bool Rus;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

        
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            Rus = true;
        }
        else
        {
            Rus = false;
        }

    }

}
