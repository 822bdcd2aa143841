using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{

	public Character ch;
	public Slider slider;

	// Use this for initialization
	void Start ()
	{
		if (!slider)
			slider = GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Energy-to-max ratio; the slider should span 0 to 1.
		slider.value = ch.energy / ch.maxEnergy;
	}
}
