/*
 * Handles a click on an app-level button. If app buttons are enabled and the target resolves, it
 * disables all buttons, plays the optional sound and optionally force-stops BGM. It then waits for
 * the sound's length and sends the configured message to the target object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (BoxCollider))]
[RequireComponent(typeof (UISprite))]
public class AppButtonManager : MainButtonManager
{
	public string PlaySound;
	public bool OnFadeOut = true;

	void OnClick()
	{
		if( BtnActController.AppButtonFlg )
		{
			if( !Check_Target( ref TargetObj ,ref functionName, ref TargetType ) ) return;

			// Clears both app and game flags, so further taps are ignored until other code sets
			// them again.
			BtnActController.ButtonPushFlag( false );

			StartCoroutine("waitForBtnAction");
		}
	}

	IEnumerator waitForBtnAction()
	{
		float SoundWaitTime = 0;
		if( string.Empty != PlaySound )
		{
			GC.C_AudioManager._Play( PlaySound );
			SoundWaitTime = GC.C_AudioManager._ReturnSoundLength( PlaySound );
		}
		
		//画面切換などの音楽強制クリーン処理.
		if( OnFadeOut)
		{
			GC.C_AudioManager._Stop( enumSoundType.BGM, true );
		}
		
		// This is zero when no sound is set or the sound isn't registered, so the message goes out
		// after a zero-second wait.
		yield return new WaitForSeconds  (SoundWaitTime);

		Click_SendMessage();
	}
	
	void Click_SendMessage()
	{
		if( null != TargetObj)
		{
			if( ArgumentUseFlg )
			{
				if( arrFlg && strArgument != string.Empty  )
				{
					string[] objectsToSend = {intArgument.ToString(),strArgument};
					TargetObj.SendMessage(functionName , objectsToSend);
				}
				else if( strArgument != string.Empty )
				{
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
