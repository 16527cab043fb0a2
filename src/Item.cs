using UnityEngine;

/// <summary>
/// Something that Tobor can pick up, carry and put down.
/// </summary>
public class Item : ThingsGolemCaresAbout
{
	/// <summary>
	/// Played when the item is picked up; when empty, Tobor's own sound is played.
	/// </summary>
	public AudioClip pickUpSound;
}
