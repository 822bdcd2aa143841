/*
 * Lazily loads every Fighter asset under Resources/Fighters once and caches two lists: the
 * fighters available to the player, and all fighters with the available ones first.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FighterList
{
    static List<Fighter> all;
    static List<Fighter> available;

    const string PATH = "Fighters";

    static bool inited = false;

    static void Init()
    {
        // Availability is read only on the first call, so later unlocks do not show up in the
        // cached lists.
        if (inited)
        {
            return;
        }
        List<Fighter> loaded = new List<Fighter>(Resources.LoadAll<Fighter>(PATH));
        available = loaded.FindAll((Fighter obj) =>
        {
            return obj.isAvailableToPlayer;
        });

        all = new List<Fighter>();
        all.AddRange(available);
        foreach (Fighter item in loaded)
        {
            if (!all.Contains(item))
            {
                all.Add(item);
            }
        }
        inited = true;
    }

    public static List<Fighter> GetAll()
    {
        Init();
        return all;
    }

    public static List<Fighter> GetOnlyAvailable()
    {
        Init();
        return available;
    }
}
