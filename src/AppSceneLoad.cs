/*
 * Records the current and requested scene names in static fields, then loads the requested scene.
 */
using UnityEngine;

public class AppSceneLoad : MonoBehaviour
{
	//シーン読み用.
	public static string OldLoadString;
	public static string NextLoadString;
	
	public static void SceneLoad( string SceneName )
	{
		OldLoadString = Application.loadedLevelName;
		NextLoadString = SceneName;
		Application.LoadLevel(SceneName);
	}
}
