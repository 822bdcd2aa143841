using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Static player state: the current fighter, enemy, mission and stage, plus a lazily loaded list of
/// per-fighter skill levels kept in PlayerPrefs. GetFightersInfo calls Init, which runs Load once.
/// Load rebuilds the list from indexed prefs keys, drops fighters and skills no longer found in
/// FighterList or SkillList, adds level-0 entries for missing skills and fighters, and then calls
/// Save. Save writes the list back in the same key layout, so the list must be loaded first.
/// </summary>
public static class Player
{
	/// <summary>
	/// Pairs a fighter with its skill levels. The fighter is looked up by name and is null if
	/// FighterList has no match.
	/// </summary>
	[Serializable]
	public class FighterLevelInfo
	{
		public List<Character.SkillSet> SkillSets;
		public Fighter Fighter;

		public FighterLevelInfo (string fighterName, List<Character.SkillSet> _ss)
		{
			Fighter = FighterList.GetAll().Find(o=>o.name==fighterName);
			SkillSets = _ss;
		}
	}

    public static Fighter currentFighter;
    public static Fighter currentEnemie;
    public static float currentEnemieStrength = 0.5f;
    public static int currentMissionStageNum;

    /// <summary>
    /// This is evaluated in the static initializer, so the first predefined mission must exist when
    /// Player is first used.
    /// </summary>
    public static Mission currentMission = MissionList.GetPreDefined()[0];
    public static Mission.Stage currentMissionStage
    {
        get
        {
            // Throws if currentMissionStageNum is outside the range of stages.
            return currentMission.stages[currentMissionStageNum];
        }
    }

    private static List<FighterLevelInfo> _cachedFightersInfos;
    private static bool _inited;

    public static bool Unlock { get { return false; } }

    public static Fighter GetAlexey_Polpudnikov()
    {
        return FighterList.GetAll().Find(o=>o.name=="Fighter_Alpha");
    }
    public static Fighter GetEvgeny_Erokhin()
    {
        return FighterList.GetAll().Find(o=>o.name=="Fighter_Beta");
    }

    public static Fighter GetRandomPlayer()
    {
        var _f = FighterList.GetAll();
        return _f[UnityEngine.Random.Range(0, _f.Count)];
    }

    public static Fighter GetRandomEnemie()
    {
        List<Fighter> _possible = new List<Fighter>();
        List<Fighter> _all = FighterList.GetAll();
        for ( int i=0 ; i<_all.Count ; i++ )
        {
            if (currentFighter != _all[i]){ _possible.Add(_all[i]); }
        }
        // The current fighter is excluded by reference. If no other fighter exists,
        // Random.Range(0, 0) returns 0 and indexing the empty list throws.
        return _possible[UnityEngine.Random.Range(0, _possible.Count)];
    }

    public static List<FighterLevelInfo> GetFightersInfo()
    {
        Init();
        return _cachedFightersInfos;
    }
    public static List<Character.SkillSet> GetCurrentFighterSkillSets()
    {
        try
        {
            List<FighterLevelInfo> _f = GetFightersInfo();
            // First throws when no entry matches currentFighter; the catch turns that into a null
            // result.
            return _f.First(o=>o.Fighter==currentFighter).SkillSets;
        }
        catch (Exception)
        {
            return null;
        }
    }
    public static List<Character.SkillSet> GetCurrentEnemieSkillSets()
    {
        // Delegates to the player fighter's lookup, so the enemy gets the same skill sets as
        // currentFighter.
        return GetCurrentFighterSkillSets();
    }

    static void Init ()
    {
        // Load runs at most once per session; later calls reuse the cached list.
        if ( _inited ) return;

        Load();

        _inited = true;
    }

    public static void Save ()
    {
        Debug.Log("saving _cachedFightersInfos to prefs");
        // The key layout is a count key, then each fighter's name and skill count under index i,
        // then each skill's name and level under i and ii. For example:
        // "_cachedFightersInfos[0].SkillSets[2].level".
        PlayerPrefs.SetInt("_cachedFightersInfos.Count", _cachedFightersInfos.Count);
        for ( int i =0 ; i<_cachedFightersInfos.Count ; i++ )
        {
            FighterLevelInfo _fi = _cachedFightersInfos[i];
            PlayerPrefs.SetString(string.Format("_cachedFightersInfos[{0}].fighterName", i), _fi.Fighter.name);
            PlayerPrefs.SetInt(string.Format("_cachedFightersInfos[{0}].SkillSets.Count", i), _fi.SkillSets.Count);
            for ( int ii=0; ii<_fi.SkillSets.Count ; ii++ )
            {
                Character.SkillSet _ss = _fi.SkillSets[ii];
                PlayerPrefs.SetString(string.Format("_cachedFightersInfos[{0}].SkillSets[{1}].skill.name", i, ii), _ss.skill.name);
                PlayerPrefs.SetInt(string.Format("_cachedFightersInfos[{0}].SkillSets[{1}].level", i, ii), _ss.level);
            }
        }

        PlayerPrefs.Save();
    }

    static void Load ()
    {
        Debug.Log("loading _cachedFightersInfos from pprefs");
        int _fCount = PlayerPrefs.GetInt("_cachedFightersInfos.Count", 0);
        Debug.Log("_cachedFightersInfos.Count= "+_fCount);
        _cachedFightersInfos = new List<FighterLevelInfo>();
        for ( int i =0 ; i<_fCount ; i++ )
        {
            string _fName = PlayerPrefs.GetString(string.Format("_cachedFightersInfos[{0}].fighterName", i));
            Debug.Log("[FIGHTER_LOAD] loading " + _fName);
            FighterLevelInfo _fi = new FighterLevelInfo(_fName, new List<Character.SkillSet>());
            // Saved fighters that are no longer in FighterList are dropped, and the Save at the
            // end writes the shorter list.
            if (_fi.Fighter == null) continue;
            int _ssCount = PlayerPrefs.GetInt(string.Format("_cachedFightersInfos[{0}].SkillSets.Count", i), 0);
            Debug.Log("[FIGHTER_LOAD] skillset count " + _ssCount);
            for ( int ii=0; ii<_ssCount ; ii++ )
            {
                Character.SkillSet _ss = new Character.SkillSet();
                string _name = PlayerPrefs.GetString(string.Format("_cachedFightersInfos[{0}].SkillSets[{1}].skill.name", i, ii), string.Empty);
                // A missing level key defaults to 1, whereas skills absent from the saved data get
                // level 0 below.
                int _level = PlayerPrefs.GetInt(string.Format("_cachedFightersInfos[{0}].SkillSets[{1}].level", i, ii), 1);

                _ss.skill = SkillList.GetAll().Find(o=>o.name==_name);
                // Saved skill names that are not found in SkillList are skipped.
                if (_ss.skill == null) continue;
                _ss.level = _level;

                _fi.SkillSets.Add(_ss);
                Debug.Log("[FIGHTER_LOAD] skill loaded " + _ss.skill.name);
            }

            Debug.LogFormat("[FIGHTER_LOAD] checking skill count {0}/{1}", _fi.SkillSets.Count, SkillList.GetAll().Count);
            var _all = SkillList.GetAll();
            // Tops up the list with level-0 entries so that every skill in SkillList has an entry
            // for this fighter.
            foreach (var _skill in _all)
            {
                var _ss = _fi.SkillSets.Find(o=>o.skill == _skill);
                if ( _ss == null )
                {
                    Debug.LogFormat("making new skillset for {0}", _skill.name);
                    Character.SkillSet _newSS = new Character.SkillSet { skill = _skill, level = 0 };
                    _fi.SkillSets.Add(_newSS);
                }
            }
            _cachedFightersInfos.Add(_fi);
        }
        
        var _f = FighterList.GetAll();
        for ( int i =0; i<_f.Count;i++ )
        {
            var _fa = _f[i];
            
            bool _isNew = true;
            // Matches by name, and the loop keeps scanning after a match.
            foreach (var _ff in _cachedFightersInfos)
            {
                if (_ff.Fighter.name == _fa.name)
                {
                    _isNew = false;
                }
            }

            // Fighters that were never saved, such as all of them when the count key is 0, get an
            // entry with every skill at level 0.
            if ( _isNew )
            {
                Debug.LogFormat("[FIGHTER_LOAD] detected unsaved fighter {0} recreating...", _fa.name);
                FighterLevelInfo _fi = new FighterLevelInfo(_fa.name, new List<Character.SkillSet>());
                var _all = SkillList.GetAll();
                foreach (var _skill in _all)
                {
                    Character.SkillSet _newSkillSet = new Character.SkillSet{skill = _skill,level = 0};
                    _fi.SkillSets.Add(_newSkillSet);
                }
                _cachedFightersInfos.Add(_fi);
            }
        }

        // Writes the reconciled list back at once, so later loads see the added fighters and
        // skills.
        Save();
    }



    /// <summary>
    /// Sums GetPower over every fighter in the cached list, loading the list first if needed.
    /// </summary>
    public static int GetScore()
    {
        int _r = 0;
        var _f = GetFightersInfo();
        for ( int i=0;i<_f.Count;i++ )
        {
            var _fi = _f[i];
            _r += _fi.Fighter.GetPower();
        }
        return _r;
    }
}
