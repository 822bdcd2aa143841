/*
 * Marks a map location with the city whose missions MapGenerator places there.
 */
using UnityEngine;

public class MapCitySpawner : MonoBehaviour {

    public Mission.City city;
}
