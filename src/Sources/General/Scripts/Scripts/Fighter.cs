/*
 * Asset describing a selectable fighter: localized name, price, body stats, sprites, model prefab
 * and super skill. Availability is stored in PlayerPrefs under the asset name plus
 * ".availableToPlayer", defaults to the serialized flag, and is overridden by Player.Unlock. Level
 * and progress come from summing the skill levels in the player's saved record for this fighter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu]
public class Fighter : ScriptableObject {

    private const int skillsPerLevel = 10;

    public bool isAvailableToPlayer {
        get {
            if (Player.Unlock)
            {
                return true;
            }
            return PlayerPrefs.GetInt(name+".availableToPlayer", availableToPlayer?1:0)==1;
        } set {
            PlayerPrefs.SetInt(name+".availableToPlayer", value?1:0);
        }
    }

    public string figherNameLocal {
        get {
            if (Application.systemLanguage == SystemLanguage.Russian) {
                return fighterNameRU;
            } else {
                return fighterNameEN;
            }
        }
    }

    [Obsolete("use isAvailableToPlayer instead")]
    public bool availableToPlayer;


    [SerializeField]
    string fighterNameEN;

    [SerializeField]
    string fighterNameRU;

    public int price;
    public int weight;
    public int height;
    public int age;

    public float power;
    public float stamina;
    public float hp;

    public Sprite avatar;
	public Sprite ImageFighter;
	public GameObject model;

    public int level
    {
        get
        {
            var list = Player.GetFightersInfo();
            List<Character.SkillSet> found = null;
            // Records are matched by asset name, taking the first one whose Fighter is set.
            foreach (var item in list)
            {
                if (item.Fighter)
                {
                    if (item.Fighter.name == name)
                    {
                        found = item.SkillSets;
                        break;
                    }
                }
            }
            float sum = 0;
            foreach (var item in found)
            {
                sum += item.level;
            }
            // Every 10 summed skill levels add one fighter level, starting from 1: a total of 23
            // gives 2.3 plus 1, truncated to 3.
            sum/=skillsPerLevel;
            sum++;
            return (int)sum;
        }
    }

    public float progressLvl
    {
        get {
            var list = Player.GetFightersInfo();
            List<Character.SkillSet> found = null;
            foreach (var item in list)
            {
                if (item.Fighter.name == name)
                {
                    found = item.SkillSets;
                }
            }
            float sum = 0;
            foreach (var item in found)
            {
                sum += item.level;
            }
            // Fraction toward the next level: a total of 23 leaves 3, giving 0.3.
            sum %= skillsPerLevel;

            return sum / skillsPerLevel;
        }
    }

    public SuperSkill SuperAttack;

	public int GetPower () {
	
		return 0;
	}

    public SuperSkill GetSuperAttack()
    {
        return SuperAttack;
    }
}
