/*
 * On Start, places a MapCityCard for each available mission under the child spawner whose city
 * matches, then hides that spawner's Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapGenerator : MonoBehaviour {

    public MapCityCard prefab;

    private System.Collections.Generic.List<MapCitySpawner> cities
        = new System.Collections.Generic.List<MapCitySpawner>();

    void Start() {
        // Passing true includes inactive children. FindCity returns the first match or null, so
        // each mission's city needs a spawner, and missions sharing a city land under the same
        // one.
        GetComponentsInChildren(true, cities);
        var missions = MissionList.GetAvailableMissions();
        for (int i = 0; i < missions.Count; i++) {
            var city = FindCity(missions[i]);
            SpawnMission(missions[i], city);
            city.GetComponent<Image>().enabled = false;
            Debug.Log(city.name);
        }
    }

    MapCitySpawner FindCity(Mission m) {
        for (int i = 0; i < cities.Count; i++) {
            if (cities[i].city == m.city)
                return cities[i];
        } return null;
    }

    void SpawnMission(Mission m, MapCitySpawner city) {
        var card = Instantiate<MapCityCard>(prefab);
        card.transform.SetParent(city.transform, false);
        card.Assign(m);
    }
}
