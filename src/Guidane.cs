/*
 * Closes a guide panel after enough taps. Each CloseGuidane call counts up until SkipCount is
 * reached, and then a coroutine waits, destroys the panel and restores the ads and button flags.
 */
using UnityEngine;
using System.Collections;

public class Guidane : MonoBehaviour {
    //スキップカウント
    public int SkipCount;

    //スキップカウント
    private int intCount;

    //IEtime再生中フラグ
    private bool IePlayFlg;

    //***********************************************
    //  解説時間スキップ用カウント
    //***********************************************

    private void Awake() {
        BtnActController.AppButtonFlg = true;
    }

    private void Start() {
        AdsViewSeting.Instance.adsDontView();
    }

    /// <summary>
    /// 解説閉じる処理
    /// </summary>
    public void CloseGuidane() {
        // With SkipCount 2, the third call closes the panel. IePlayFlg stops counting and a second
        // close once closing has started.
        if (!IePlayFlg && intCount >= SkipCount) {
            BtnActController.AppButtonFlg = false;
            IePlayFlg = true;
            StartCoroutine("Close");
        } else if (!IePlayFlg) {
            intCount++;
        }
    }

    /// <summary>
    /// 解説パネル閉じる
    /// </summary>
    IEnumerator Close() {
        const float WaitTime = 0.765f;
        yield return new WaitForSeconds(WaitTime);

        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
       

        AdsViewSeting.Instance.adsView();
        //リソースのクリア
        Resources.UnloadUnusedAssets();

        BtnActController.AppButtonFlg = true;
        //ゲーム開始ボタン許可
        if (GameManager.GamePlayFlg)
            GamePlayMain.GameMainFlg = true;
        else
            BtnActController.GameButtonFlg = true;
    }
}
