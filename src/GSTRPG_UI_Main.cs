using UnityEngine;

/// <summary>
/// The game's main UI, which keeps the player's tallies.
/// </summary>
public class GSTRPG_UI_Main : MonoBehaviour
{
	public static GSTRPG_UI_Main _instance;
	public int coinsSaved, garbageCollected;

	private void Awake()
	{
		_instance = this;
	}
}
