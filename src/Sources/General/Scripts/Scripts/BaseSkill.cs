/*
 * Shared data for a skill asset: icon, animation trigger, duration, localized name and
 * description, and a link to the skill it may follow in a chain. Each subclass supplies its own
 * per-level setup array. GetLevel clamps a level into that array and casts the entry to the
 * requested setup type, and GetEffectDelay scales the base hit timings by that level's speed.
 */
using UnityEngine;
using System;

[CreateAssetMenu]
public abstract class BaseSkill : ScriptableObject
{

    public Sprite icon;
    public float[] effectDelay;
    public string animationTrigger;
	public float length;

    public string BaseNameSkillRU;
    public string BaseNameSkillEN;

    public string DescriptionSkillRU;
    public string DescriptionSkillEN;

    public string GetBaseName {
        get {
            if (Application.systemLanguage == SystemLanguage.Russian) {
                return BaseNameSkillRU;
            } else {
                return BaseNameSkillEN;
            }
        }
    }

    public string GetDescription {
        get {
            if (Application.systemLanguage == SystemLanguage.Russian) {
                return DescriptionSkillRU;
            } else {
                return DescriptionSkillEN;
            }
        }
    }

    public BaseSkill previous;

    public float GetLength()
    {
        return length;
    }

    public float[] GetEffectDelay(int level)
    {
        // Each base delay is divided by the level's speed (hits per second), so effectDelay {0.4,
        // 0.8} at speed 2 gives {0.2, 0.4}.
        float speed = GetLevel<BaseSkillLevelSetup>(level).speed;
        float[] d = new float[effectDelay.Length];
        for (int i = 0; i < d.Length; i++)
        {
            d[i] = effectDelay[i] / speed;
        }
        return d;
    }

    protected abstract BaseSkillLevelSetup[] GetLevelSetups();

    public T GetLevel<T>(int level) where T : BaseSkillLevelSetup
    {
        var levelSetups = GetLevelSetups();
        // Out-of-range levels are clamped, so on a three-entry array level -1 reads entry 0 and
        // level 7 reads entry 2; the as cast yields null if the entry is not a T.
        level = Mathf.Clamp(level, 0, levelSetups.Length - 1);
        return levelSetups[level] as T;
    }
		

    [Serializable]
    public abstract class BaseSkillLevelSetup
    {
		[Header("Скорость: удары в секунду")]
        public float speed;
		[Header("Требуемая энергия. Для обычных ударов =0")]
        public float requireEnergy = 0;
		[Header("Сколько дает энергии. Для суперударов =0")]
		public float produceEnergy = 0;

        public int goldPrice;
        public int silverPrice;
    }
}
