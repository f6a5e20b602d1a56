/*
 * Base for clickable buttons. It holds the target, method name and optional int or string argument
 * that subclasses send, and resolves a missing target by tag.
 */
using UnityEngine;

public class MainButtonManager : MonoBehaviour
{
	[HideInInspector]
	public enum enumTargetType
	{
		AppManager		= 0,			//AppManager.
		MainPanel		= 1,			//MainPanel.
		ObjectSelect	= 2,			//Object位置.
	};
	[HideInInspector]
	public enumTargetType TargetType = enumTargetType.AppManager;	//起動先タイプ.
	[HideInInspector]
	public GameObject TargetObj;
	[HideInInspector]
	public string functionName;
	[HideInInspector]
	public bool ArgumentUseFlg = false;
	[HideInInspector]
	public bool arrFlg = false;
	[HideInInspector]
	public string strArgument;
	[HideInInspector]
	public int intArgument;

	//送信先のチェック.
	protected bool Check_Target( ref GameObject r_TargetObj, ref string r_functionName, ref enumTargetType r_TargetType )
	{
		// An empty method name means the button is unset, so the click is dropped.
		if( string.Empty == r_functionName ) return false;

		if( null == r_TargetObj )
		{
			// A missing target is looked up by tag and written back through ref, so later clicks
			// skip the search. The found object may be null; callers check that before sending.
			switch( r_TargetType )
			{
			case enumTargetType.AppManager:
				r_TargetObj = GameObject.FindGameObjectWithTag("AppManager");
				break;

			case enumTargetType.MainPanel:
				r_TargetObj = GameObject.FindGameObjectWithTag("MainPanel");
				break;

			default:
				Debug.Log( ">>>>>Set_TargetObj:Not TargetObj");
				return false;
			}
		}

		return true;
	}
}
