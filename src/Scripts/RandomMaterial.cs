/*
 * When it starts, assigns this renderer a material chosen at random from mats.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour
{
	public Material[] mats;

	void Start()
	{
		var r = GetComponent< Renderer >();

		int rand = Random.Range( 0, mats.Length );

		r.material = mats[rand];
	}
}
