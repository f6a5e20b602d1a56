/// <summary>
/// ギャラリー画面(SceneGallery)のGameManager.
/// </summary>
public class GallerySceneController : GameManager
{
	protected override void Game_IStart()
	{
		GC.C_AudioManager._Play("BGM_GalleryPopUp");
	}

	//フェードイン終了後、コンプエンディング開放チェック
	protected override void Vi_SceneLoad_NewScene()
	{
		if (GalleryData_OpenCheck(App_MainManager.Instance._CharacterNo - 1))
			WindowPopUpMenuOPEN("GallaryInfo");
	}
}
