/*
 * Labels a map card with its mission's name. When clicked, it selects that mission in the scene's
 * MissionController, plays the click sound and then refreshes FinalStageUI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapCityCard : MonoBehaviour {

    private Mission mission;
    public Text nameLabel;

    public void Assign(Mission miss) {
        mission = miss;
        nameLabel.text = miss.missionName;
    }

    public void Click() {
        MissionController controller = FindObjectOfType<MissionController>();
        controller.SelectMission(mission);
        MusicController.Instance.Click();
        FinalStageUI.Instance.UpdateInformation();
    }
}
