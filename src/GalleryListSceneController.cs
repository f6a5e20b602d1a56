/// <summary>
/// ギャラリー一覧画面(SceneGalleryList)のGameManager.
/// </summary>
public class GalleryListSceneController : GameManager
{
	protected override void Game_IStart()
	{
		GC.C_AudioManager._Play("BGM_GalleryList");
	}
}
