/*
 * Loads the Mission assets from Resources/Missions once on first access and orders them by gold
 * reward. It serves them both as the predefined list and as a capped list of the first uncompleted
 * missions.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MissionList
{
    static Dictionary<string, int> completedMissions;
    static List<Mission> preDefined;
    static List<Mission> availableMissions;

    const string PATH = "Missions";
    const int maxMissions = 3;

    static bool inited;

    static void Init()
    {
        if (inited)
            return;

        Debug.Log("initing missionList");

        preDefined = new List<Mission>(Resources.LoadAll<Mission>(PATH));

        // Ascending gold reward; this order also defines Mission.GetIndex.
        preDefined.Sort((a, b) => a.rewardGold - b.rewardGold);
        

        foreach (var m in preDefined)
        {
            Debug.Log("preDefined item: " + m.name);
        }

        inited = true;
    }

    public static Dictionary<string, int> GetCompletedMissions()
    {
        Init();
        return completedMissions;
    }

    public static List<Mission> GetPreDefined()
    {
        Init();
        return preDefined;
    }

    public static List<Mission> GetAvailableMissions()
    {
        Init();

        // Rebuilt on every call, so missions completed since the last call drop out.
        availableMissions = new List<Mission>();

        foreach (var m in preDefined)
        {
			// With missions A, B, C, D, E in that order and B completed, the result is A, C, D.
			if (availableMissions.Count >= maxMissions)
            {
                break;
            }

            if (!m.isCompleted)
            {
                availableMissions.Add(m);
            }
        }

        return availableMissions;
	}
}
