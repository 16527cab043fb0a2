using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The golem as a scroll's script sees it: each command is handed on to Tobor.
/// </summary>
public class Golem
{
	ToborControler tobor;

	public Golem(ToborControler tobor)
	{
		this.tobor = tobor;
	}

	public List<ThingsGolemCaresAbout> LookAround() { return tobor.LookAround(); }
	public void GoToPosition(Vector3 pos) { tobor.GoToPosition(pos); }
	public void GoToItem(ThingsGolemCaresAbout it) { tobor.GoToItem(it); }
	public void PickUp(Item item) { tobor.PickUp(item); }
	public void PutDown() { tobor.PutDown(); }
	public void Halt() { tobor.Halt(); }
	public void Attack() { tobor.Attack(); }
	public void Speak(string message) { tobor.GolemSpeak(message); }
}
