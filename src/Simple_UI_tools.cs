using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// This class is used for basic UI tasks that can be used by any UI in the game.
///
/// For some reason, Unity's OnClick events default to most basic calls, but
/// dissalow using a DLL. This class is here so that any button that needs to quit the game
/// can use the basic OnClicks.
///
/// This also allows for easy debugging both in editors and in standalone builds, since
/// Application.Quit() and EditorApplication.isPlaying = false are in the same function.
/// </summary>
public class Simple_UI_tools : MonoBehaviour
{
	/// <summary>
	/// Closes the application, or exits play mode if in editor.
	/// </summary>
    public void CloseApplication() {
		Application.Quit();
		// Application.Quit does nothing inside the editor, so play mode is ended here as well;
		// the UnityEditor namespace is only there in the editor, not in a player build.
#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#endif
	}
}
