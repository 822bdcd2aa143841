/*
 * Mission asset holding a city, a localized name, reward totals, an energy cost and an ordered
 * list of stages, each naming an enemy fighter. Each stage's completion is saved in PlayerPrefs
 * under the mission name and stage index, and the mission counts as completed once every stage is.
 * GenerateStages fills the list with random distinct fighters other than the player's current one.
 * The static Generate methods hand creation to MissionBuilder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class Mission : ScriptableObject
{
	const string gameScene = "test";

	public enum City
	{
        Vladivostok,
        Khavarovsk,
        KomsomolskNaAmure,
        Yakutsk,
        Blagoveshensk,
        YojnoSahalinsk,
        Barabensk,
        Arsenev,
        Usuriysk,
        Nahodka,
        Ufa
	}

    [System.Serializable]
    public class Stage
    {
        public Mission mission;
        public Fighter enemie;

        /// <summary>
        /// Each stage gets an equal share of the total by integer division: 100 silver over 3
        /// stages gives 33 per stage. stages.Count must be nonzero.
        /// </summary>
        public int rewardSilver
        {
            get
            {
                return mission.rewardSilver / mission.stages.Count;
            }
        }

        public int rewardGold
        {
            get
            {
                return mission.rewardGold / mission.stages.Count;
            }
        }

        /// <summary>
        /// If the stage enemy is the player's current fighter, returns the next fighter in
        /// FighterList instead, wrapping to the first, so the opponent differs whenever the list
        /// holds more than one fighter.
        /// </summary>
        public Fighter GetEnemie()
        {
            if (Player.currentFighter != enemie)
                return enemie;
            var fighters = FighterList.GetAll();
            var index = fighters.IndexOf(enemie);
            index++;
            if (index >= fighters.Count)
                index = 0;
            return fighters[index];
        }

        bool _isCompleted;

        public bool isCompleted
        {
            get
            {
                // The key depends on the stage's list position and the mission name, so reordering
                // stages or renaming the mission changes which saved flag is read.
                var id = mission.stages.IndexOf(this);
                _isCompleted = PlayerPrefs.GetInt(mission.name + ".stage." + id, 0) != 0;
                return _isCompleted;
            }
            set
            {
                var id = mission.stages.IndexOf(this);
                _isCompleted = value;
                PlayerPrefs.SetInt(mission.name + ".stage." + id, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }

	[SerializeField]
	string missionNameEN;

	[SerializeField]
	string missionNameRU;
    public string missionName
    {
        get
        {
            return 
                Application.systemLanguage == SystemLanguage.Russian 
                ? missionNameRU 
                : missionNameEN;
        }
    }
    public void SetMissionName(string ru, string en)
    {
        missionNameEN = en;
        missionNameRU = ru;
    }

	public bool accessMission;

	public static Mission.City[] GetAllCities()
	{
		// Parses each enum name back to its value, giving every City in declaration order.
		var names = Enum.GetNames(typeof(Mission.City));
		var results = new Mission.City[names.Length];

		for (int i = 0; i < names.Length; i++)
        {
            results[i] = (Mission.City)Enum.Parse(typeof(Mission.City), names[i]);
        }

		return results;
	}

    public Mission.City city;

    public int enemiesCount;

    public List<Stage> stages;

    [ContextMenu("GenerateStages")]
    public void GenerateStages()
    {
        // Rebuilds the list from scratch; completion flags saved under the same mission name and
        // indices still apply to the new stages.
        stages = new List<Stage>();
        var fighters = FighterList.GetAll();
        for (int i = 0; i < enemiesCount; i++)
        {
            bool fighterFound = false;
			var t = 0;
			while (!fighterFound)
			{
				// Picks are random with replacement; fighters already taken are rejected by IsFree
				// and the loop retries.
				var tempFighter = fighters[UnityEngine.Random.Range(0, fighters.Count)];
				if (IsFree(tempFighter))
				{
					var p = new Stage();
					p.mission = this;
					p.enemie = tempFighter;
					stages.Add(p);
					fighterFound = true;
				}
				t++;

				// After more than three times enemiesCount tries, it stops only when no free
				// fighter remains. It then shrinks enemiesCount to the stages built so far, which
				// also ends the outer loop.
				if (t > enemiesCount * 3 && !fighters.Exists(IsFree))
				{
					Debug.LogError("Failed to create stages: no more fighters available!");
					enemiesCount = stages.Count;
					break;
				}
			}
        }
    }

    bool IsFree(Fighter fighter)
    {
        // A fighter is free if it is not the player's current fighter and no stage uses it yet.
        return Player.currentFighter != fighter && stages.Find(obj => obj.enemie == fighter) == null;
    }

    public int rewardSilver;

    public int rewardGold;

    public int energyConsumption = 10;

    public int GetIndex()
    {
        // Position among the predefined missions sorted by gold reward; a mission not in that
        // list, such as a generated one, gives -1.
        var m = MissionList.GetPreDefined();
        return m.IndexOf(this);
    }

    #region GenerateMission

    public static Mission Generate()
    {
        return MissionBuilder.GenerateMission();
    }

    public static Mission Generate(City[] cities)
    {
        return MissionBuilder.GenerateMission(cities);
    }

    public static Mission GenerateFromString(string str)
    {
        return MissionBuilder.GenerateMission(str);
    }

    #endregion

    #region Stages

	public void Complete(int stage)
	{
        // The stage setter saves the flag at once.
        stages[stage].isCompleted = true;
    }

    public bool isCompleted
    {
        get
        {
            // An empty stage list counts as completed.
            foreach (var st in stages)
            {
                if (!st.isCompleted)
                    return false;
            }
            return true;
        }
    }

    #endregion
}
