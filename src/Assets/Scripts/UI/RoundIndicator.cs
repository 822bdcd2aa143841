/*
 * Shows one round image per round won by the player or by the enemy.
 */
using UnityEngine;

public class RoundIndicator : MonoBehaviour
{
	public bool IsPlayer;
	public GameObject[] RoundImages;

	void Start()
	{
		int roundsCount = IsPlayer ? RoundManager.playerWins : RoundManager.enemieWins;
		for (int i = 0; i < RoundImages.Length; i++)
		{
			// With two wins, images 0 and 1 are on and the rest are off.
			RoundImages[i].SetActive(i < roundsCount);
		}
	}
}
