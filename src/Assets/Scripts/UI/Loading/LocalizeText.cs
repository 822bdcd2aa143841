/*
 * Sets the Text on this object once at start from a list of per-language entries. It falls back to
 * English, and then to an empty string with a logged error.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizeText : MonoBehaviour
{
	const SystemLanguage defaultLanguage = SystemLanguage.English;

	[System.Serializable]
	public class LocalizatedText
	{
		public SystemLanguage language;
		public string text;
	}

	public List<LocalizatedText> texts;
	Text text;
	bool done;

	// Use this for initialization
	void Start()
	{
		text = GetComponent<Text>();
		Localize();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void Localize()
	{
		// done turns every later call into a no-op.
		if (done) return;

		SystemLanguage lang = Application.systemLanguage;
		// Find returns the first match, so if a language has duplicate entries the earliest wins.
		LocalizatedText found = texts.Find(o => o.language == lang);
		string t = found != null ? found.text : null;
		if (t == null)
		{
			found = texts.Find(o => o.language == defaultLanguage);
			t = found != null ? found.text : null;
		}

		if (t == null)
		{
			t = string.Empty;
			Debug.LogError("Can't find translation for " + this.name);
		}

		text.text = t;

		done = true;
	}
}
