/*
 * Handles a click on a game-level button. When game buttons are enabled, or DoNotUseflags bypasses
 * that gate, it resolves the target, plays the optional sound without waiting and sends the
 * message at once. Unlike the app button, it leaves the button flags unchanged.
 */
using UnityEngine;

[RequireComponent(typeof (UISprite))]
[RequireComponent(typeof (BoxCollider))]
public class GameButtonManager : MainButtonManager
{
	[HideInInspector]
	public bool DoNotUseflags = false;
	
	public string PlaySound = string.Empty;

	void OnClick()
	{
		if( DoNotUseflags || BtnActController.GameButtonFlg )
		{
			if( !Check_Target( ref TargetObj ,ref functionName, ref TargetType ) ) return;
			
			if( string.Empty != PlaySound )
			{
				GC.C_AudioManager._Play( PlaySound );
			}
			Click_SendMessage();
		}
	}

	void Click_SendMessage()
	{
		if( null != TargetObj)
		{
			if( ArgumentUseFlg )
			{
				// For example, intArgument 3 with strArgument "A" sends the string array
				// {"3","A"}; an empty strArgument falls through to sending the int alone.
				if( arrFlg && strArgument != string.Empty  )
				{
					string[] objectsToSend = {intArgument.ToString(),strArgument};
					TargetObj.SendMessage(functionName , objectsToSend);
				}
				else if( strArgument != string.Empty )
				{
					Debug.Log("TargetObj="+TargetObj);
					Debug.Log("functionName=" + functionName + "  strArgument=" + strArgument);
					TargetObj.SendMessage(functionName , strArgument);
				}
				else
				{
					TargetObj.SendMessage(functionName , intArgument);
				}
			}
			else
			{
				TargetObj.SendMessage(functionName);
			}
		}
	}
}
