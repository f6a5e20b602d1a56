/*
 * Singleton message window. It shows or hides the tap prompt, and passes a speaker number to
 * CharaNameSeting and text with its animation choice to TextView.
 */
using UnityEngine;

public class MessageBox : MessageBox_Manager
{
	private static MessageBox myInstance;

	//★タップ待ちパーツ.
	[SerializeField]
	private GameObject	goTapButton;

	//★変数.
	private int NameNo;

	//★Singleton
	public static MessageBox Instance
	{
		get
		{
			if(myInstance == null) 
			{ 
				// Found by a scene search on first access and cached; if nothing is found, the
				// search runs again on the next access.
				myInstance = GameObject.FindObjectOfType(typeof(MessageBox)) as MessageBox;
			}
			return myInstance;
		}
	}


	//★初期化.
	protected override void Vi_Awake()
	{
		Vi_SetTextViewData();
	}

	protected override void Vi_SetTextViewData()
	{
		NameNo = 0;
	}


	//▼タップボタン.
	public void TapButtonView( bool ViewFlg )
	{
		goTapButton.SetActive( ViewFlg );
	}


	//▼テキスト関連.

	//テキスト再生.
	public void TextViewSeting( int r_NameNo, string r_stringText, bool r_AnimationFlg )
	{
		CharaNameSeting( r_NameNo );
		TextView( r_stringText, r_AnimationFlg, 0 );
	}

	protected void Vi_TextViewEnd()
	{
	}

	protected override void Vi_SendMessage_Event()
	{
	}
}
