/*
 * Plays full-screen fade effects. Effect_Play picks a prefab path and alpha range, instantiates
 * the prefab under the object tagged "EffectPanel", configures its Effect_Target and TweenAlpha,
 * and optionally starts the tween. Only one effect exists at a time, held in static fields, and a
 * new play destroys the previous one. Effect_Reverse replays the current tween backwards with new
 * end settings, while Effect_ObjDestroy and Effect_ObjNULL release it.
 */
using UnityEngine;

public class Effect_Manager : MonoBehaviour
{
	//Objを参照できるようにするのみ.
	private static Effect_Manager myInstance;
	
	//各項目.
	private static string AssetLoadPath;
	/// <summary>
	/// Tween duration and alpha range are filled in by Set_EffectData before each instantiation.
	/// </summary>
	private static float f_Dtime;
	private static float f_From;
	private static float f_To;
	
	//各オブジェクト.
	private static GameObject goEfObj;
	private static Effect_Target Ef_Target;

	//Singleton.
	public static Effect_Manager Instance
	{
		get
		{
			if(myInstance == null) 
			{ 
				myInstance = GameObject.FindObjectOfType(typeof(Effect_Manager)) as Effect_Manager;
			}
			return myInstance;
		}
	}
	
	public void Awake(){
	}

	/**	メソッド.
	 **	引数 EffectType m_rftype,
	 **		bool m_DestroyFlg,
	 **		GameObject m_goTarget,
	 **		string m_stFunctionName,
	*//*******************************/
	public static void Effect_Play( EffectType m_rftype, bool m_DestroyFlg, GameObject m_goTarget ,string m_stFunctionName, bool PlayFlg = true )
	{
		//定義.
		Set_EffectData( m_rftype );
		// Order matters: Effect_Instance reads the path and timing set just above, and the play
		// step needs the Ef_Target that Effect_Instance assigns.
		Effect_Instance( m_goTarget, m_stFunctionName, m_DestroyFlg );
		Effect_TweenAlphaPlaySetting( PlayFlg );
	}

	
	public static void Effect_Play( EffectType m_rftype, bool PlayFlg = true )
	{
		//定義.
		Set_EffectData( m_rftype );
		Effect_Instance( null, string.Empty, true );
		Effect_TweenAlphaPlaySetting( PlayFlg );
	}

	public static void Effect_Play( EffectType m_rftype, bool m_DestroyFlg, bool PlayFlg = true )
	{
		//定義.
		Set_EffectData( m_rftype );
		Effect_Instance( null, string.Empty, m_DestroyFlg );
		Effect_TweenAlphaPlaySetting( PlayFlg );
	}
	
	
	
	//リバース再生.
	public static void Effect_Reverse( bool m_DestroyFlg = true )
	{
		if( null != goEfObj && null != Ef_Target)
		{
			// Clearing the end event means the reverse run sends no message; with m_DestroyFlg
			// true, EndEvent then only destroys the effect.
			Ef_Target.stEndEvent = string.Empty;
			Ef_Target.blDestroyFlg = m_DestroyFlg;
			Ef_Target.TwAlp.PlayReverse();
		}
	}
	
	//最後の再生停止の場合、再生後にイベント受け取りたい場合.
	public static void Effect_Reverse(  string m_stFunctionName, bool m_DestroyFlg = true )
	{
		if( null != goEfObj && null != Ef_Target )
		{
			Ef_Target.stEndEvent = m_stFunctionName;
			Ef_Target.blDestroyFlg = m_DestroyFlg;
			Ef_Target.TwAlp.PlayReverse();
		}
	}
	
	//消す.
	public static void Effect_ObjDestroy()
	{
		if( null != goEfObj )
		{
			GameObject.Destroy( goEfObj );
			goEfObj = null;
		}
		Ef_Target = null;
		
		//どうせ消せるなら消しとけ.
		Resources.UnloadUnusedAssets();
	}
	
	//状態をNULLにするだけ.
	public static void Effect_ObjNULL()
	{
		// Forgets the current effect without destroying it, so the next Effect_Play leaves that
		// object in the scene.
		if( null != goEfObj )
		{
			goEfObj = null;
		}
		Ef_Target = null;
	}
	
	//▼自作メソッド群.
	//共通処理の定義.
	private static void Set_EffectData( EffectType m_Type )
	{
		// Every type gets 0.8 seconds: IN types fade alpha from 1 to 0 and OUT types from 0 to 1.
		// Any other type keeps the path and range left by the previous call.
		f_Dtime = 0.8f;
		switch( m_Type )
		{
		
		case EffectType.Brack_IN:
			AssetLoadPath = "Effect/Effect_Brack";
			f_From = 1;
			f_To = 0f;
			break;
			
		case EffectType.Brack_OUT:
			AssetLoadPath = "Effect/Effect_Brack";
			f_From = 0;
			f_To = 1;
			break;
			
		case EffectType.White_IN:
			AssetLoadPath = "Effect/Effect_White";
			f_From = 1;
			f_To = 0f;
			break;
			
		case EffectType.White_OUT:
			AssetLoadPath = "Effect/Effect_White";
			f_From = 0;
			f_To = 1;
			break;
			
		default:
			break;
		}
	}
	
	//スペシャル版.
	private static void Set_EffectData( string m_AssetLoadPath, float m_fDtime, float m_fFrom, float m_fTo )
	{
		AssetLoadPath = m_AssetLoadPath;
		f_Dtime = m_fDtime;
		f_From = m_fFrom;
		f_To = m_fTo;
	}
	
	//引用。
	private static void Effect_Instance( GameObject m_goTarget, string m_stFunctionName, bool m_DestroyFlg )
	{
		//もし存在していたら、最初から読み込む.
		if( null != goEfObj )
		{
			Effect_ObjDestroy();
		}
		
		// Without an EffectPanel nothing is created and goEfObj stays null, so the reverse methods
		// then do nothing.
		if( null == GameObject.FindGameObjectWithTag("EffectPanel"))
			return;
		
		//親(EffectPanel)取得.
		Transform goPanel = GameObject.FindGameObjectWithTag("EffectPanel").transform;
		
		//設定.
		goEfObj = MyLibrary.MyMethod._ObjectInstanceStartRetrun( AssetLoadPath, goPanel );
		Ef_Target = goEfObj.GetComponent<Effect_Target>();
		Ef_Target.TargetObj = m_goTarget;
		Ef_Target.stEndEvent = m_stFunctionName;
		Ef_Target.blDestroyFlg = m_DestroyFlg;
		set_TweenAlpha( f_Dtime, f_From, f_To );
	}
	
	
	//Tween.
	private static void set_TweenAlpha( float fDtime = 1, float fFrom = 1, float fTo = 0 )
	{
		if( null == Ef_Target.TwAlp)
			return;
		
		// よく使うTweeningのメソッド群.
		Ef_Target.TwAlp.ResetToBeginning();

		Ef_Target.TwAlp.from = fFrom;
		Ef_Target.TwAlp.to = fTo;
		// Style.Once makes the tween run a single pass instead of looping.
		Ef_Target.TwAlp.style = UITweener.Style.Once;
		Ef_Target.TwAlp.duration = fDtime;
	}
	
	public static void Effect_TweenAlphaPlaySetting( bool m_PlayFlg )
	{
		// With PlayFlg false the tween stays configured but idle until this method is called again
		// with true.
		if( null != Ef_Target && null != Ef_Target.TwAlp && m_PlayFlg ) Ef_Target.TwAlp.Play();
	}
}
