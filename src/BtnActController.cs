/*
 * Holds the static flags that gate app and game buttons, and provides message targets for buttons.
 * Some of these load scenes through the MainPanel object's GameManager; others open social, ad and
 * web links. Each link handler sets both flags back to true.
 */
using UnityEngine;


public class BtnActController : MonoBehaviour
{
	//ボタン制御フラグ.
	public static bool GameButtonFlg { get; set; }		//ゲーム関係のボタンフラグ.
	public static bool AppButtonFlg { get; set; }		//アプリ関係のボタンフラグ.

	//▼ボタンフラグ制御.
	//オールフラグ ボタン制御フラグ.
	public static void ButtonPushFlag( bool AppFlg, bool GameFlg )
	{
		AppButtonFlg = AppFlg;
		GameButtonFlg = GameFlg;
	}
	
	//オールフラグ ボタン制御フラグ.
	public static void ButtonPushFlag( bool AllButtonFlg )
	{
		AppButtonFlg = AllButtonFlg;
		GameButtonFlg = AllButtonFlg;
	}
	
	/// <summary>
	/// These are private and take no arguments, so a button can name them as functionName with
	/// ArgumentUseFlg off; SendMessage reaches private methods.
	/// </summary>
	void AppLoad_SceneTop()
	{
		//GameManagerを使用.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next( EffectMainType.TYPE_BRACK, "SceneTop");
	}
	
	void AppLoad_SceneGamePlay()
	{
		//GameManagerを使用.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next( EffectMainType.TYPE_BRACK, "SceneGamePlay");
	}


	void AppLoad_SceneGalleryList()
	{
		//GameManagerを使用.
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<GameManager>().SceneLoadSetting_Next( EffectMainType.TYPE_BRACK, "SceneGalleryList");
	}

	//▼SNSController.
	//Line.
	public void callLine()
	{		
		ButtonPushFlag( true );
		SocialManager.Instance.call_Line_ShortURL();		
	}

	//Twitter.
	public void callTwitter()
	{
		ButtonPushFlag( true );
		SocialManager.Instance.call_Twitter_ShortURL();
	}

	//レビュー.
	public void callReview()
	{
		ButtonPushFlag( true );
		SocialManager.Instance.call_ReviewURL();
	}

	//▼広告系.
	//壁広告.
	public void callWallApp()
	{
		ButtonPushFlag( true );
		AdsManager.instance.ctrlShowWall();
	}
	
	//動画広告.
	public void callVideoApp()
	{
		ButtonPushFlag( true );
		AdsManager.instance.ctrlShowVideo( 0 );
	}
	
	//▼デベロッパ.
	public void callWebView()
	{
		// A NullReferenceException from the call is logged and not rethrown, so the flags below
		// are still re-enabled.
		try
		{
			DevConnector.Instance.OpenURL_DevWeb();
		}
		catch( System.NullReferenceException e )
		{
			Debug.Log("ERROR NullReferenceException >> " + e );
		}

		ButtonPushFlag( true );
	}
}
