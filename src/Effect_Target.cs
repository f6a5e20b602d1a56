/*
 * Holds the settings of one fade effect and decides what happens when it ends. EndEvent sends
 * stEndEvent to TargetObj when a name is set, and destroys the effect through Effect_Manager when
 * blDestroyFlg is set.
 */
using UnityEngine;

[RequireComponent(typeof (TweenAlpha))]
[RequireComponent(typeof (BoxCollider))]
public class Effect_Target : MonoBehaviour
{
	//参照処理を受け渡す
	public GameObject	TargetObj;
	//Tweenが終了した後に送るメソッドを記入しておく
	public string		stEndEvent;
	//メッセージ送った後に消去するかどうか
	public bool			blDestroyFlg = true;
	public TweenAlpha TwAlp;


	void Awake()
	{
		//Startでもいいが、最初に初期化しておきたい.
		set_Tween();
	}

	private void set_Tween()
	{
		if( null == TwAlp )
		{	
			TwAlp = GetComponent<TweenAlpha>();
		}
	}

	public void EndEvent()
	{
		// Covers four cases: name and destroy sends then destroys; name only sends; destroy only
		// destroys; neither does nothing.
		if( blDestroyFlg && stEndEvent.Length > 0)
		{
			if( null == TargetObj )
			{
				Debug.LogError("Not TargetObj");
			}
			else
			{
				TargetObj.SendMessage( stEndEvent );
			}

			//EFマネージャでステータス初期化.
			Effect_Manager.Effect_ObjDestroy();
		}
		else if( !blDestroyFlg && stEndEvent.Length > 0 )
		{
			if( null == TargetObj )
			{
				Debug.LogError("Not TargetObj");
			}
			else
			{
				TargetObj.SendMessage( stEndEvent );
			}
		}
		else if( blDestroyFlg )
		{
			//EFマネージャでステータス初期化.
			Effect_Manager.Effect_ObjDestroy();
		}
	}
}
