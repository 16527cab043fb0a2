using Microsoft.Scripting.Hosting;
using UnityEngine;

/// <summary>
/// Holds the IronPython engine that runs the scripts on Tobor's scrolls.
/// </summary>
public class testScript : MonoBehaviour
{
	public static testScript _instance;
	public static ScriptEngine localEngine;
	public static ScriptScope scope;

	private void Awake()
	{
		_instance = this;
		restartScriptEngine();
	}

	/// <summary>
	/// Makes a new engine and scope, so nothing of an earlier script is left. A script can
	/// import the engine's types, and reaches Tobor through the name that ToborControler reads.
	/// </summary>
	public void restartScriptEngine()
	{
		localEngine = IronPython.Hosting.Python.CreateEngine();
		localEngine.Runtime.LoadAssembly(typeof(Vector3).Assembly);
		scope = localEngine.CreateScope();
		scope.SetVariable("CLMfYTvArW", IronPython.Runtime.Types.DynamicHelpers.GetPythonTypeFromType(typeof(ToborControler)));
	}
}
