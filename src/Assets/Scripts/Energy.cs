using System;
using UnityEngine;

public class Energy : MonoBehaviour
{

    const int regenerationValue = 1;
    public const int maxValue = 100;
    static TimeSpan regenerationDelay = new TimeSpan(0, 1, 0);

    public static System.Action onValueChanged = () => { };

    public static int currentValue
    {
        get
        {
            Init();
            return PlayerPrefs.GetInt("Energy.currentValue", maxValue);
        }
        private set
        {
            PlayerPrefs.SetInt("Energy.currentValue", value);
            PlayerPrefs.Save();
            onValueChanged();
        }
    }

    public static DateTime lastConsumeTime
    {
        get
        {
            var time = PlayerPrefs.GetString("Energy.lastConsumeTime", "0");
            var date = new DateTime(long.Parse(time));
            return date;
        }
        private set
        {
            float t = value.Ticks;
            PlayerPrefs.SetString("Energy.lastConsumeTime", value.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }

    static void Init()
    {
        if (inited)
            return;

        instance = new GameObject("Energy").AddComponent<Energy>();
        DontDestroyOnLoad(instance);

        inited = true;
    }

    public static bool Consume(int val)
    {
        if (currentValue >= val)
        {
            Init();

            var now = System.DateTime.Now;
            lastConsumeTime = now;

            currentValue -= val;
            return true;
        }
        return false;
    }

    public static DateTime GetNearestRegenDate()
    {
        var delay = regenerationDelay.Ticks;
        return lastConsumeTime + new TimeSpan(delay);
    }

    public static float GetPercentage()
    {
        var t = DateTime.Now - lastConsumeTime;

        double p = t.TotalMilliseconds;
        double v = regenerationDelay.TotalMilliseconds;

        var val = (float)p / (float)v;

        return val;
    }

    static void Regenerate()
    {
        var t = DateTime.Now - lastConsumeTime;
        long counter = t.Ticks / regenerationDelay.Ticks;
        var c = currentValue + (int)counter;
        c = Mathf.Clamp(c, 0, maxValue);
        currentValue = c;
        lastConsumeTime = lastConsumeTime + new TimeSpan(counter * regenerationDelay.Ticks);
    }

    public static void Increase(int val)
    {
        Init();
        currentValue += val;
    }

    void Update()
    {
        if (currentValue < maxValue)
        {
            var swing = System.DateTime.Now - lastConsumeTime;
            if (swing > regenerationDelay)
            {
                Regenerate();
            }
        }

        // debug
        if (Input.GetKeyDown(KeyCode.A))
        {
            Consume(20);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            Increase(20);
        }
    }

    static Energy instance;

    static bool inited;
}
