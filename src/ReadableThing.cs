using UnityEngine;

/// <summary>
/// A scroll with a script written on it, which Tobor runs once he has eaten it.
/// </summary>
public class ReadableThing : ThingsGolemCaresAbout
{
	[TextArea(10,15)]
	public string script;
}
