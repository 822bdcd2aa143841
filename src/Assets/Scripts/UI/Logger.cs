/*
 * Mirrors every Unity log message into a Text component, with a time and type prefix, in debug
 * builds only. With dontDestroy set, the first such logger survives scene loads and later ones
 * destroy their root object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Logger : MonoBehaviour
{
	static Logger logger;
	Text t;
	List<string> messages = new List<string>();
	int curMessages;
    int maxMessages = 50;

	public bool dontDestroy;

	private void Awake()
	{
		t = GetComponent<Text>();
		if (dontDestroy)
		{
			if (!logger)
			{
				logger = this;
				DontDestroyOnLoad(transform.root.gameObject);
			}
			else
			{
				Destroy(transform.root.gameObject);
			}
		}

		// Outside debug builds the whole root object is removed.
		if (!Debug.isDebugBuild)
			Destroy(transform.root.gameObject);
	}

	private void OnEnable()
	{
		Application.logMessageReceived += Application_logMessageReceived;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= Application_logMessageReceived;
	}

	void Application_logMessageReceived(string condition, string stackTrace, LogType type)
	{
		curMessages++;
		// Once more than 50 messages have arrived, the oldest is dropped before each new one,
		// keeping the list at 50.
		if (curMessages > maxMessages)
			messages.RemoveAt(0);

		messages.Add("[" + DateTime.Now.ToString("HH:mm:ss") + "][" + type + "]: " + condition + "\n");

		t.text = MakeResultString();
	}

	string MakeResultString()
	{
		return string.Concat(messages.ToArray());
	}

	public void Clear()
	{
		t.text = string.Empty;
	}
}
