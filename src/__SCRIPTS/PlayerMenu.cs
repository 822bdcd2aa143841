/*
 * Owns the fighter carousel on the menu: the selected index, kept in PlayerPrefs, and the ordered
 * fighter list. The main picture, avatar and cabinet views each use two stacked images. Switching
 * loads the new fighter into the slot about to fade in and cross-fades the pair, while the versus
 * images and leaderboard avatar change at once. Player.currentFighter follows the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMenu : MonoBehaviour {

    public static PlayerMenu Instance;

    [Header("Стартовое окно:")]
    [Header("Пара изображений, которые чередуют друг друга:")]
    public Image[] CurFighter = new Image[2];
    [Header("Аватар:")]
    public Image[] AvatarFighter = new Image[2];
    [Header("Личный кабинет:")]
    public Image[] CabinetFighter = new Image[2];
    [Header("Версусы:")]
    public Image[] VersusFighter = new Image[2];

    public Image LeaderBoard;

    [Header("Длительность перехода анимации:")]
    public float Duration;
    private int choice = 1;
    private bool busy;

    /// <summary>
    /// The index is read from PlayerPrefs on every access and saved at once on every write; with no
    /// saved value it is 0.
    /// </summary>
    public int index {
        get {
            return PlayerPrefs.GetInt("player_index");
        }
        set {
            PlayerPrefs.SetInt("player_index", value);
            PlayerPrefs.Save();
        }
    }

    System.Collections.Generic.List<Fighter> _fighters;
    /// <summary>
    /// Built once on first use: available fighters first, then every other fighter not already
    /// listed, so the order stays fixed for the session.
    /// </summary>
    public System.Collections.Generic.List<Fighter> menuFighters {
        get {
            if (_fighters == null) {
                _fighters = new System.Collections.Generic.List<Fighter>();
                _fighters.AddRange(FighterList.GetOnlyAvailable());

                var other = FighterList.GetAll();
                foreach (var item in other) {
                    if (!_fighters.Contains(item))
                        _fighters.Add(item);
                }
            }
            return _fighters;
        }
    }

    /// <summary>
    /// Slot 0 of each pair gets the saved fighter, and slot 1 gets menuFighters[1], which also
    /// becomes Player.currentEnemie. This needs at least two fighters and a saved index within
    /// range.
    /// </summary>
    void Awake() {
        Instance = this;
        CurFighter[0].sprite = menuFighters[index].ImageFighter;
        CurFighter[1].sprite = menuFighters[1].ImageFighter;

        AvatarFighter[0].sprite = menuFighters[index].avatar;
        AvatarFighter[1].sprite = menuFighters[1].avatar;

        CabinetFighter[0].sprite = menuFighters[index].ImageFighter;
        CabinetFighter[1].sprite = menuFighters[1].ImageFighter;

        foreach (var vers in VersusFighter)
            vers.sprite = menuFighters[index].ImageFighter;

        Player.currentFighter = menuFighters[index];
        Player.currentEnemie = menuFighters[1];
        LeaderBoard.sprite = menuFighters[index].avatar;
    }

    /// <summary>
    /// Clicks during a fade are ignored. StartCoroutine runs Lerp up to its first yield right away,
    /// so index has already changed when MenuController.UpdateInfo reads it.
    /// </summary>
    public void ChangePers(bool next) {
        if (busy) return;
        choice *= -1;
        StartCoroutine("Lerp", next);
        MenuController.Instance.UpdateInfo();
    }

    IEnumerator Lerp(bool next) {
        busy = true;

        var endTime = Time.time + Duration;
        Color Start = Color.white;
        Color End = Color.clear;
        // Wraps around the list: with 3 fighters, next from 2 gives 0 and previous from 0 gives 2.
        if (next) {
            index++;
            if (index > menuFighters.Count - 1)
                index = 0;
        } else {
            index--;
            if (index < 0)
                index = menuFighters.Count - 1;
        }

        // choice starts at 1 and is flipped before each switch, so the first switch fills slot 1
        // and the slots alternate after that.
        if (choice < 0) {
            CurFighter[1].sprite = menuFighters[index].ImageFighter;
            AvatarFighter[1].sprite = menuFighters[index].avatar;
            CabinetFighter[1].sprite = menuFighters[index].ImageFighter;
            foreach (var vers in VersusFighter)
                vers.sprite = menuFighters[index].ImageFighter;
            Player.currentFighter = menuFighters[index];
        } else {
            CurFighter[0].sprite = menuFighters[index].ImageFighter;
            AvatarFighter[0].sprite = menuFighters[index].avatar;
            CabinetFighter[0].sprite = menuFighters[index].ImageFighter;
            foreach (var vers in VersusFighter)
                vers.sprite = menuFighters[index].ImageFighter;
            Player.currentFighter = menuFighters[index];
        }
        LeaderBoard.sprite = menuFighters[index].avatar;

        while (Time.time < endTime) {
            var t = 1f - (endTime - Time.time) / Duration;
            // With choice below 0, slot 0 fades out and slot 1 fades in; otherwise the reverse.
            if (choice < 0) {
                CurFighter[0].color = Color32.Lerp(Start, End, t);
                CurFighter[1].color = Color32.Lerp(End, Start, t);
                AvatarFighter[0].color = Color32.Lerp(Start, End, t);
                AvatarFighter[1].color = Color32.Lerp(End, Start, t);
                CabinetFighter[0].color = Color32.Lerp(Start, End, t);
                CabinetFighter[1].color = Color32.Lerp(End, Start, t);
            } else {
                CurFighter[1].color = Color32.Lerp(Start, End, t);
                CurFighter[0].color = Color32.Lerp(End, Start, t);
                AvatarFighter[1].color = Color32.Lerp(Start, End, t);
                AvatarFighter[0].color = Color32.Lerp(End, Start, t);
                CabinetFighter[1].color = Color32.Lerp(Start, End, t);
                CabinetFighter[0].color = Color32.Lerp(End, Start, t);
            }
            yield return null;
        }
        // The last frame's t stays below 1, so the colors are snapped before busy is released: the
        // shown slot fully white and the other clear.
        var shown = choice < 0 ? 1 : 0;
        CurFighter[shown].color = AvatarFighter[shown].color = CabinetFighter[shown].color = Start;
        CurFighter[1 - shown].color = AvatarFighter[1 - shown].color = CabinetFighter[1 - shown].color = End;

        busy = false;
    }
}
