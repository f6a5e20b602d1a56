using UnityEngine;

/// <summary>
/// タイトル画面(SceneTop)のGameManager.
/// </summary>
public class TopSceneController : GameManager
{
	//タイトル表示中フラグ
	public static bool TopSceneFlg = false;

	protected override void Game_IStart()
	{
		TopSceneFlg = true;
		GC.C_AudioManager._Play("BGM_Top");
	}
}
