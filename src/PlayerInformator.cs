using UnityEngine;

public class PlayerInformator : MonoBehaviour 
{
	public Player.FighterLevelInfo[] infos; 
	
	private void Start()
	{
		// Fighter info is copied once at Start, so later changes are not reflected here.
		infos = Player.GetFightersInfo().ToArray();
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
}
