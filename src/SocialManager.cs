using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// ソーシャルボタン専用アタッチ。SocialManagerプレハブアタッチ必須
/// </summary>
public class SocialManager : MonoBehaviour {

	
	//以下一個のみ変更すること※データが重複してどれか判断できないから
	private string stTwitter_URL = "https://twitter.com/intent/tweet?text=";
	private string stLINE_URL = "http://line.naver.jp/R/msg/text/?";

	//Twitter,LINEURL
	public string Android_URL;
	public string iOS_URL;
	public string Android_ShortTwitterURL;
	public string Android_ShortLINEURL;
	public string iOS_ShortTwitterURL;
	public string iOS_ShortLINEURL;
	
	//push用のテキスト
	public List<string> PushText = new List<string>{
			string.Empty
	};

	
	//付属テキスト
	public List<string> TwitterPic = new List<string>{
		string.Empty
	};
	
	//初期化
	private static SocialManager myInstance;
	/// <summary>
	/// Falls back to a scene search when Awake has not run yet; this returns null if no
	/// SocialManager exists.
	/// </summary>
	public static SocialManager Instance {
		get {
			//インスタンスがない場合
			if( myInstance == null ) {
				//Hierarchy から検索
				myInstance = FindObjectOfType(typeof(SocialManager)) as SocialManager;
			}
			
			return myInstance;
		}
	}

	
	// Use this for initialization
	void Awake () {
		if( myInstance == null ) {
			myInstance = this;
		}
	}
	
	/// <summary>
	/// Lines the short U.
	/// </summary>
	public void call_Line_ShortURL(){
		Application.OpenURL(Android_ShortLINEURL);
	}
	
	/// <summary>
	/// Lines the URL.
	/// </summary>
	public void call_Line_URL(int Index, string PlusText = "")
	{
		// Index is 1-based: 1 reads PushText[0] and TwitterPic[0]. Both lists must have at least
		// Index entries.
		string shareText = PushText[Index - 1] + " " + PlusText + " " + TwitterPic[Index - 1] + " [Android]" + Android_URL;
		// The whole text is escaped once and added to the share URL, which already ends in its
		// query start.
		Application.OpenURL(stLINE_URL + WWW.EscapeURL(shareText)); 
	}
	/// <summary>
	/// Twitters the short U.
	/// </summary>
	public void call_Twitter_ShortURL(){
		Application.OpenURL(Android_ShortTwitterURL);
	}
	
	/// <summary>
	/// Twitters the URL.
	/// </summary>
	public void call_Twitter_URL(int Index, string PlusText = "")
	{
		string shareText = PushText[Index - 1] + " " + PlusText + " " + TwitterPic[Index - 1] + " [Android]" + Android_URL;
		Application.OpenURL(stTwitter_URL + WWW.EscapeURL(shareText)); 
	}

	/// <summary>
	/// Call_s the review URL.
	/// </summary>
	public void call_ReviewURL(){
		Application.OpenURL(Android_URL);
	}
}
