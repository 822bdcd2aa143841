/*
 * Builds Mission instances at run time, either at random from a set of cities or by overwriting a
 * fresh instance with JSON.
 */
using UnityEngine;

public static class MissionBuilder
{
    public static Mission GenerateMission()
    {
        return GenerateMission(Mission.GetAllCities());
    }

    public static Mission GenerateMission(Mission.City[] cities)
    {
        var m = ScriptableObject.CreateInstance<Mission>();

        // The time-stamped name also prefixes this mission's stage completion keys.
        m.name = "msn_gen_" + System.DateTime.Now.ToString();

        m.city = cities[UnityEngine.Random.Range(0, cities.Length)];

        m.SetMissionName(GenerateNameRu(m), GenerateNameEn(m));

        // The integer Random.Range excludes its upper bound, so with 6 fighters the count is 2 to
        // 4.
        m.enemiesCount = UnityEngine.Random.Range(2, FighterList.GetAll().Count - 1);
        m.GenerateStages();
        return m;
    }

    public static Mission GenerateMission(string str)
    {
        var m = ScriptableObject.CreateInstance<Mission>();
        // Fields missing from the JSON keep the fresh instance's defaults.
        JsonUtility.FromJsonOverwrite(str, m);
        return m;
    }

    static string GenerateNameRu(Mission m)
    {
        return m.city.ToString();
    }

    static string GenerateNameEn(Mission m)
    {
        return m.city.ToString();
    }
}
