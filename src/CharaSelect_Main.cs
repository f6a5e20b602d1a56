using UnityEngine;
using System.Collections;

/// <summary>
/// キャラクター選択パネル(SceneGamePlay).
/// </summary>
public class CharaSelect_Main : MonoBehaviour
{
	//キャラ選択ボタンの親
	[SerializeField]
	private GameObject goCharaButton;

	//選択時のセリフ（'#'で送り）
	private string[] stCharaSerif = new string[]{
		"…俺を選ぶのか。#いいだろう、相手をしてやる。#三十の問いに答えてみろ。",
		"わたしでいいの？#それじゃあ、少しお話ししよう。#三十の質問、ちゃんと答えてね。",
		"おう、俺か！#話が早ぇ、さっそく始めようぜ。#三十問、覚悟しな！"
	};

	//選択キャラ番号
	private int CharaNo;

	public void CharaSelect_Init()
	{
		GC.C_AudioManager._Play("BGM_CharaSelect");
		App_MainManager.Instance.CharaInstance("CharaSelect");
		MessageBox.Instance.TextViewSeting(0, "話したい相手を選んでください。", true);
	}

	/// <summary>
	/// キャラ選択ボタン.
	/// </summary>
	void CharaSelect(int m_CharaNo)
	{
		BtnActController.ButtonPushFlag(false);
		goCharaButton.SetActive(false);
		CharaNo = m_CharaNo;
		App_MainManager.Instance._CharacterNo = CharaNo;
		MessageBox.Instance.Set_SendMessage(gameObject, "CharaSelect_End");
		MessageBox.Instance.TextViewSeting(CharaNo, stCharaSerif[CharaNo - 1], true);
		App_MainManager.Instance.CharaAnimationEvent(enumAmEv.CharaSelectZoom_Start);
		StartCoroutine("IE_ZoomWait");
	}

	//ズーム終了まで待機
	IEnumerator IE_ZoomWait()
	{
		string AmName = "Chara" + CharaNo + "@SelectZoom";
		while (App_MainManager.Instance.C_AnimationChara[CharaNo - 1].Am.IsPlaying(AmName))
		{
			yield return 0;
		}
		App_MainManager.Instance.CharaAnimationEvent(enumAmEv.CharaSelectZoom_End);
	}

	//セリフ終了：ゲーム開始へ暗転
	void CharaSelect_End()
	{
		Effect_Manager.Effect_Play(EffectType.Brack_OUT, false, GamePlayMain.Instance.gameObject, "GameStart_Init");
	}
}
