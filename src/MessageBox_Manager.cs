using UnityEngine;
using System.Collections;

/// <summary>
/// Shows dialogue one line at a time from a single string: '#' splits lines, and a "Name$" prefix
/// on a line picks the speaker tag. Subclasses hook in through the Vi_ methods.
/// </summary>
public class MessageBox_Manager : MonoBehaviour
{
	public GameObject goMessageBox;		//用不明。
	public UILabel uLbViewTextField;	//オブジェクトに表示するテキスト改行
	private string[] TextDataArray = new string[]{};	//文字の改行した時の1行ずつ	Index=0
	private int TextArrayIndex;				//文字の何番目がを表示しているか
	private int TextArrayLength;			//文字の行数が何行までか
	private string TextData;				//現在表示するテキスト
	private int TextCount;					//アニメーションで文字を出力するときに文字数をカウントする
	private int TextLen;					//現在表示するテキストの文字数をカウントする
	
	public bool TextAnimeFlg;				//テキストアニメーションをするか
	private bool TextAnimeFlgTemp;			//テキストアニメーションをするか
	
	private float TextIntervalTime = 0.04f;
	
	public GameObject goTarget;				//SendMessageするオブジェクト
	public string stFunctionName;			//SendMessageするオブジェクトのファンクション

	public UISprite uisCharaName;
	public string[] stCharaName_UISpriteName;
#region VirtualFunction

	/// <summary>
	/// Void awake.
	/// </summary>
	protected virtual void Vi_Awake(){}
	/// <summary>
	/// Vi_s the set text view data.
	/// </summary>
	protected virtual void Vi_SetTextViewData(){}
	/// <summary>
	/// Vi_s the text view end.
	/// </summary>
	protected virtual void Vi_TextViewEnd(){}
	/// <summary>
	/// Vi_s the send message_ event.
	/// </summary>
	protected virtual void Vi_SendMessage_Event(){}
#endregion
	// Use this for initialization
	void Awake()
	{
		// Runs with an empty string so the field arrays and label are set before any TextView
		// call.
		Init_TextData();
		Vi_Awake();
	}

	void Reset()
	{
	}
                    
	/// <summary>
	/// Inits the text data.
	/// </summary>
	private void Init_TextData(string m_text = "")
	{
		//後処理
		System.Array.Clear( TextDataArray, 0, TextDataArray.Length );
		//新データで改行読み込みしてセット
		TextData = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(m_text, '@');
		// TextArrayLength is taken from this split, so Event_Tap keeps advancing until every '#'
		// segment has been shown.
		TextDataArray = MyLibrary_CSVLoad.MyCSVLoad._TextSplit(TextData, '#');
		TextArrayLength = TextDataArray.Length;
		Set_TextData();
	}
	
	/// <summary>
	/// キャラの名前を変更する。
	/// </summary>
	protected void CharaNameSeting(int r_Index)
	{
		if(0 == r_Index){
			uisCharaName.enabled = false;
		}else{
			uisCharaName.enabled = true;
			uisCharaName.spriteName = stCharaName_UISpriteName[r_Index -1];
		}		
	}
	
	/// <summary>
	/// Sets the text data.
	/// </summary>
	private void Set_TextData()
	{
		// TextArrayIndex must be below TextDataArray.Length here; a stale index passed to TextView
		// can go past the end.
		TextData = TextDataArray[TextArrayIndex];
		string[] stTempData;

		// 戻りが2以上で=Nameタグがついている場合
		stTempData = MyLibrary_CSVLoad.MyCSVLoad._TextSplit(TextData, '$');
		// Only text after the first '$' is shown; a line without '$' keeps the current name tag as
		// it is.
		if(1 < stTempData.Length){
			TextData = stTempData[1];
			switch (stTempData[0])
			{
			case "CharaA":
				CharaNameSeting(1);
				break;
			case "CharaB":
				CharaNameSeting(2);
				break;
			case "CharaC":
				CharaNameSeting(3);
				break;
			}
		}		
		
		// Resetting the count restarts the letter-by-letter output from the first character of the
		// new line.
		TextCount 	= 0;
		TextLen		= TextData.Length;
		uLbViewTextField.text 	= string.Empty;
#region VirtualFunction
		//テキスト画面にセットしたあと
		Vi_SetTextViewData();
#endregion
	}

	/// <summary>
	/// Texts the view.
	/// </summary>
	/// <param name="r_stringText">Text.</param>
	/// <param name="PlayTextAnimation">Play text animation.</param>
	/// <param name="m_TextArrayIndex">Text array index.</param>
	protected void TextView( string r_stringText , bool PlayTextAnimation , int m_TextArrayIndex = -1)
	{
		// -1 keeps the current index, so a new text continues from the line it was left at unless
		// an index is given.
		if(-1 != m_TextArrayIndex){TextArrayIndex = m_TextArrayIndex;}
		//フラグ
		TextAnimeFlgTemp = PlayTextAnimation;
		TextAnimeFlg = PlayTextAnimation;

		//コルーチン起動
		Init_TextData(r_stringText);
		if(!TextAnimeFlg){
			ViewTextAnimation_End();
		}else{
			// Started by name so that StopCoroutine("IE_TextAnimation") in ViewTextAnimation_End
			// can stop it.
			StartCoroutine("IE_TextAnimation");
		}
	}
	/// <summary>
	/// テキストを連続送り表示。
	/// </summary>
	private void TextView_Repeat()
	{
		Debug.Log("TextView_Repeat");
		//新データでセットする
		Set_TextData();
		//フラグ
		TextAnimeFlg = TextAnimeFlgTemp;
		
		//コルーチン起動
		if(!TextAnimeFlg){
			ViewTextAnimation_End();
		}else{
			StartCoroutine("IE_TextAnimation");
		}		
	}	
	
	
	/// <summary>
	/// IEs the text animation.
	/// </summary>
	/// <returns>The text animation.</returns>
	private IEnumerator IE_TextAnimation()
	{
		// One character is added per tick; at 0.04 s a 25-character line takes about 1 s.
		while( TextAnimeFlg ){
			ViewTextAnimation_Play();
			
			
			yield return new WaitForSeconds( TextIntervalTime );
		}
	}
	/// <summary>
	/// Views the text animation_ play.
	/// </summary>
	private void ViewTextAnimation_Play()
	{
		// The pre-increment makes TextCount run 1..TextLen, so Substring never goes past the end;
		// one step more ends the line.
		if( TextLen >= ++TextCount ){
			uLbViewTextField.text = TextData.Substring(0,TextCount);
		}else{
			if(TextAnimeFlg){
				ViewTextAnimation_End(); 
			}
		}
	}

	/// <summary>
	/// Views the text animation_ end.
	/// </summary>
	public void ViewTextAnimation_End()
	{
		// Clearing the flag first ends the while loop even if the stop by name has no effect.
		TextAnimeFlg = false;	//テキストアニメーションをしない
		StopCoroutine("IE_TextAnimation");
		uLbViewTextField.text = TextData;
		// The index moves on only here, so a line counts as shown once it is fully displayed,
		// whether it was skipped or ran to the end.
		TextArrayIndex++;
#region VirtualFunction
		//テキストアニメーションが終了したとき
		Vi_TextViewEnd();
#endregion
	}

		/// <summary>
		/// Events the tap.
		/// </summary>
	public void Event_Tap()
	{
		// The first tap finishes the line that is animating; the next tap moves to the next line,
		// or fires the message after the last one.
		if(TextAnimeFlg){
			//テキストアニメーションを終了にする
			ViewTextAnimation_End();
		}else{
			//テキストアニメーションが終了している場合
			if(TextArrayIndex < TextArrayLength){
				TextView_Repeat();
			}else{
				Vi_SetTextViewData();
				//時々する処理
				SendMessage_Event();
			}
		}
	
	}

	/// <summary>
	/// 指定オブジェクトに指定のファンクションに飛ばして実行する
	/// </summary>
	private void SendMessage_Event()
	{
		Debug.Log("SendMessage_Event");
		// Set_SendMessage_Init sets the empty name, which turns the callback off.
		if(null != goTarget && string.Empty != stFunctionName){
			goTarget.SendMessage(stFunctionName);
#region VirtualFunction
			//描画情報の更新後に移植すること
			Vi_SendMessage_Event();
#endregion
		}
	}
	
	/// <summary>
	/// Sets the send message.
	/// </summary>
	/// <param name="m_goTarget">Target object.</param>
	/// <param name="m_stFunctionName">Function name.</param>
	public void Set_SendMessage(GameObject m_goTarget,string m_stFunctionName){
		goTarget = m_goTarget;
		stFunctionName = m_stFunctionName;
	}
	/// <summary>
	/// Sets the send message_ init.
	/// </summary>
	public void Set_SendMessage_Init(){
		goTarget = null;
		stFunctionName = string.Empty;
	}

}
