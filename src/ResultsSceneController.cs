/// <summary>
/// リザルト画面(SceneResults)のGameManager.
/// </summary>
public class ResultsSceneController : GameManager
{
	protected override void Game_IStart()
	{
		GC.C_AudioManager._Play("BGM_Results");
	}
}
