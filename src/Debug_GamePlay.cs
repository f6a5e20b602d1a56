/*
 * Opens and closes a debug menu from one button by swapping its target function, playing the tween
 * forward or back and relabelling it; both do nothing while GameMainFlg is false.
 */
using UnityEngine;

public class Debug_GamePlay : MonoBehaviour {
	
	public UILabel uiLb;
	public GameButtonManager gbm;
	public TweenPosition twp;

	// Use this for initialization
	void Start () {
		twp.enabled = false;
		gbm.functionName = "MenuOpen";
		uiLb.text = "開く";
	}
	
	/// <summary>
	/// メニュー開く
	/// </summary>
	void MenuOpen ()
	{
		if(!GamePlayMain.GameMainFlg){return;}
		twp.Play ();
		gbm.functionName = "MenuClose";
		uiLb.text = "閉じる";
	}
	
	/// <summary>
	/// メニュー閉じる
	/// </summary>
	void MenuClose ()
	{
		if(!GamePlayMain.GameMainFlg){return;}
		twp.PlayReverse ();
		gbm.functionName = "MenuOpen";
		uiLb.text = "開く";
	}
}
