using UnityEngine;

/// <summary>
/// 動画広告ポップアップ(Window_AdsVideoPopUp).
/// </summary>
public class AdsVideoPopUp : MonoBehaviour
{
	//動画再生ボタン
	[SerializeField]
	private GameObject goVideoButton;
	//動画ロック表示
	[SerializeField]
	private GameObject goLockInfo;

	public void VideoPopUp(bool VideoButtonFlg, bool LockInfoFlg)
	{
		goVideoButton.SetActive(VideoButtonFlg);
		goLockInfo.SetActive(LockInfoFlg);
	}
}
