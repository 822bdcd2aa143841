/*
 * Menu logic for picking a mission. Start loads up to three uncompleted predefined missions.
 * SelectMission stores the mission and its first stage's opponent in Player, then fires the
 * sibling EventButton. SelectStage switches the stage and its opponent.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class MissionController : MonoBehaviour
{
    public List<Mission> availableMissions;

    // Use this for initialization
    void Start()
    {
        availableMissions = MissionList.GetAvailableMissions();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectMission(int num)
    {
        // num indexes availableMissions and must be within its range.
        SelectMission(availableMissions[num]);
    }

    public void SelectMission(Mission miss)
    {
        Player.currentMission = miss;
        Player.currentMissionStageNum = 0;
        // GetEnemie swaps in another fighter if the stage enemy matches the player's fighter.
        Player.currentEnemie = miss.stages[0].GetEnemie();

        GetComponent<EventButton>().Call();
    }

    public void SelectStage(int num)
    {
        Player.currentMissionStageNum = num;
        Player.currentEnemie = Player.currentMissionStage.GetEnemie();
    }
}
