/*
 * Fills the tournament screens for Player.currentMission. The champion panel shows the last
 * stage's enemy, the progress panel gets one card per unfinished stage, and the versus panel
 * compares the current fighter with the next enemy. UpdateInformation rebuilds all of it on each
 * call and also sets Player.currentMissionStageNum and Player.currentEnemie. Awake publishes the
 * Instance that other scripts call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FinalStageUI : MonoBehaviour {

    public static FinalStageUI Instance;
    
    [Header("Обновление данных для окна чемпиона:")]
    public Image ChampionImage;
    public Text NameChampion, NameTournament, Silver, Gold;

    [Header("Обновление данных окон версус экрана:")]
    public Text NameCurEnemy;
    public Image AvaCurEnemy;
    public Image AvaCurEnemyLoad;

    [Header("Обновление данных экрана информации турнира:")]
    public Text NameTournamentInfo, NameDescriptionT, PercentTournament;
    public Slider PercentSlider;

    public Text[] Level, Hp, Stamina, Power;

    public Transform cardPivot;
    public EnemieCard prefab;
    public Vector3 offset;

    private System.Collections.Generic.List<EnemieCard> cards
        = new System.Collections.Generic.List<EnemieCard>();

    //количество хп в карточке врагов
    public float Koef = 50;

    public Text helmets;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Обновление информации в окнах этого скрипта
    /// </summary>
    public void UpdateInformation() {
        ChampionImage.sprite = Player.currentMission.stages[Player.currentMission.stages.Count - 1].GetEnemie().ImageFighter;
        NameChampion.text = Player.currentMission.stages[Player.currentMission.stages.Count - 1].GetEnemie().figherNameLocal;
        NameTournament.text = Player.currentMission.missionName;
        Silver.text = "" + Player.currentMission.rewardSilver;
        Gold.text = "" + Player.currentMission.rewardGold;

        NameTournamentInfo.text = Player.currentMission.missionName;
        NameDescriptionT.text = "Каменистая почва были частыми в наших забегах, но в этот раз камни чуть больше обычных и будут видны иначе сложнее будет бежать." +
            "Просто держи начало, чуть ближе к краю центра, и тогда ты победишь. Хоть у нас и меньше победителей, для нас есть денежный бонус, чего мне обычно и не хватает." +
            "Считаю, я заработаю достаточно, но уверен будешь у меня не засиживаться";

        // Cards from an earlier call are destroyed first, so repeated selections don't stack
        // duplicates.
        foreach (var c in cards)
            Destroy(c.gameObject);
        cards.Clear();

        var totalComplete = Player.currentMission.stages.Count(o => o.isCompleted);
        var total = Player.currentMission.stages.Count;
        // stageNumber is the count of unfinished stages; with 5 stages and 2 completed it is 3. It
        // is passed as the divisor for card fading.
        int spawnIndex = 0, stageNumber = total - totalComplete;
        foreach (var h in Player.currentMission.stages) {
            if (!h.isCompleted) {
                SpawnCard(h.GetEnemie(), spawnIndex, stageNumber);
                spawnIndex++;
            }
        }

        helmets.text = totalComplete + "/" + total;
        // With 2 of 5 stages completed this gives 0.4, shown as a whole-number percentage, and the
        // helmet counter reads 2/5.
        var percentage = (float)totalComplete / total;
        Debug.Log("percentage= " + percentage);
        PercentSlider.value = percentage;
        PercentTournament.text = percentage.ToString("P0");
        
        // The stage number equals the count of completed stages. When stages are finished in list
        // order, it is the zero-based index of the first unfinished one.
        Player.currentMissionStageNum = totalComplete;
        
        Player.currentEnemie = Player.currentMissionStage.GetEnemie();

        NameCurEnemy.text = Player.currentEnemie.figherNameLocal;
        AvaCurEnemy.sprite = Player.currentEnemie.ImageFighter;
        AvaCurEnemyLoad.sprite = Player.currentEnemie.ImageFighter;

        Level[0].text = "" + Player.currentFighter.level + " уровень";
        Level[1].text = "" + Player.currentEnemie.level + " уровень";
        // Raw stats are scaled by Koef for display, so hp 2 shows as 100 with the default of 50.
        Hp[0].text = "" + Player.currentFighter.hp * Koef;
        Hp[1].text = "" + Player.currentEnemie.hp * Koef;
        Stamina[0].text = "" + Player.currentFighter.stamina * Koef;
        Stamina[1].text = "" + Player.currentEnemie.stamina * Koef;
        Power[0].text = "" + Player.currentFighter.power * Koef;
        Power[1].text = "" + Player.currentEnemie.power * Koef;
    }

    /// <summary>
    /// Each card is offset from the pivot by offset times its index and moved to the first sibling
    /// slot, so later cards draw behind earlier ones. Only the card at index 0 shows health, energy
    /// and power. The level label shows the mission index plus one on every card.
    /// </summary>
    private void SpawnCard(Fighter enemie, int index, int total) {
        var card = Instantiate(prefab, cardPivot, false);
        card.transform.position += offset * index;
        card.transform.SetAsFirstSibling();
        bool activeInfo = index == 0;

        card.m_avatar.sprite = enemie.ImageFighter;
        card.m_level.text = (Player.currentMission.GetIndex() + 1).ToString("N0");
        card.m_name.text = enemie.figherNameLocal;
        card.m_health.text = activeInfo ? (enemie.hp * Koef).ToString("N0"): string.Empty;
        card.m_energy.text = activeInfo ? (enemie.stamina * Koef).ToString("N0") : string.Empty;
        card.m_power.text = activeInfo ? (enemie.power * Koef).ToString("N0") : string.Empty;

        // Alpha falls linearly from 1 toward 0.05. With 4 cards t is 0, 0.25, 0.5 and 0.75, giving
        // 1, 0.7625, 0.525 and 0.2875.
        var t = (float)index / total;
        card.m_canvasGroup.alpha = Mathf.Lerp(1f, 0.05f, t);

        cards.Add(card);
    }
}
