/*
 * Keeps a saved energy counter in PlayerPrefs that refills over time. Consume spends energy and
 * restamps lastConsumeTime, and Increase adds energy. A hidden Energy object, created on first
 * use, checks every frame and credits one unit per whole elapsed interval. Each write to
 * currentValue saves PlayerPrefs and raises onValueChanged, which display code subscribes to.
 */
using System;
using UnityEngine;

public class Energy : MonoBehaviour
{

    const int regenerationValue = 1;
    public const int maxValue = 100;
    /// <summary>
    /// One minute per regenerated unit.
    /// </summary>
    static TimeSpan regenerationDelay = new TimeSpan(0, 1, 0);

    /// <summary>
    /// Starts as an empty delegate, so invoking it needs no null check when nothing has subscribed.
    /// </summary>
    public static System.Action onValueChanged = () => { };

    public static int currentValue
    {
        get
        {
            // Reading the value is enough to create the updater object; a missing key reads as
            // full energy (100).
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
            // The default "0" parses to tick 0, so before any consumption the last consume time
            // lies far in the past.
            var time = PlayerPrefs.GetString("Energy.lastConsumeTime", "0");
            return new DateTime(long.Parse(time));
        }
        private set
        {
            PlayerPrefs.SetString("Energy.lastConsumeTime", value.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }

    static void Init()
    {
        if (inited)
            return;

        // Creates the one GameObject whose Update drives regeneration and keeps it across scene
        // loads; the inited flag stops it being created twice.
        instance = new GameObject("Energy").AddComponent<Energy>();
        DontDestroyOnLoad(instance);

        inited = true;
    }

    public static bool Consume(int val)
    {
        if (currentValue >= val)
        {
            Init();

            // Restamping here restarts the interval from now and discards any partial progress
            // toward the next unit.
            lastConsumeTime = System.DateTime.Now;

            currentValue -= val;
            return true;
        }
        return false;
    }

    public static DateTime GetNearestRegenDate()
    {
        return lastConsumeTime + regenerationDelay;
    }

    public static float GetPercentage()
    {
        // Fraction of the interval elapsed since the last consume or regeneration step; 30 seconds
        // gives 0.5. The result is not clamped, so it goes above 1 once more than one interval has
        // passed.
        var t = DateTime.Now - lastConsumeTime;

        double p = t.TotalMilliseconds;
        double v = regenerationDelay.TotalMilliseconds;

        return (float)p / (float)v;
    }

    static void Regenerate()
    {
        var t = DateTime.Now - lastConsumeTime;
        // Example: last stamp 10:00:00 and now 10:02:30 gives counter 2, so energy rises by 2
        // (capped at maxValue). The stamp advances to 10:02:00, keeping the 30-second remainder
        // toward the next unit.
        long counter = t.Ticks / regenerationDelay.Ticks;
        var c = currentValue + (int)counter;
        c = Mathf.Clamp(c, 0, maxValue);
        currentValue = c;
        lastConsumeTime = lastConsumeTime + new TimeSpan(counter * regenerationDelay.Ticks);
    }

    public static void Increase(int val)
    {
        Init();
        // Not clamped, so purchases can push energy above maxValue.
        currentValue += val;
    }

    void Update()
    {
        // Regeneration runs only below the cap, and only after a full interval has passed.
        if (currentValue < maxValue)
        {
            var elapsed = System.DateTime.Now - lastConsumeTime;
            if (elapsed > regenerationDelay)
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
