/*
 * Runs one round of a 30-question quiz for the chosen character. It loads that character's CSV
 * text and sorts its question groups by difficulty S, M or L into shuffled stacks. It then cycles
 * through three message-box views driven by TapButtonEvent: FastSerifView draws and shows a
 * question, QuestionSerifView reveals four shuffled answers, and an answer moves the 0..100 gauge
 * through an iTween animation while AnswerSerifView shows the reply. After a C or D answer a video
 * popup may appear, and closing it with AdsVideoPlay undoes that answer. After the thirtieth
 * answer the gauge value picks one of four endings, which is saved along with a per-question
 * record of the answer tags chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLibrary;

/// <summary>
/// ゲーム状態管理(GamePlayMain.cs)
/// </summary>
public class GamePlayMain : Declaration_GamePlayMain
{
    /// <summary>
    /// CSV行間に存在する質問数
    /// </summary>
    private const int intCSVMaxQuestion = 60;
    /// <summary>
    /// 質問群の対象数
    /// S,M,Lからランダム対象から[質問対象-1]
    /// </summary>
    private const int intQuestionGroupRange = 9;
    /// <summary>
    /// 回答の最大数
    /// </summary>
    private const int intMaxAnswer = 4;

    /// <summary>
    /// 質問の最大number
    /// </summary>
    private const int QuestionMAX = 30;

    /// <summary>
    /// 動画掛け合えんスキップ回数制限
    /// </summary>
    private const int VideoViewLockMAX = 4;

    /// <summary>
    /// Percent threshold: a draw from 0 to 100 at or below 30 opens the video popup, so 31 of the
    /// 101 possible values hit.
    /// </summary>
    private const int VideoViewLockRatio = 30;

    /// <summary>
    /// Top of the gauge range; every gauge value is clamped to 0..100, and the popup is offered
    /// only while the gauge is below this.
    /// </summary>
    private const int VideoViewLoveGargPoint = 100;

    private const int constChengCount = 3;

    /// <summary>
    /// Stored in Game_IAwake; otherwise the Instance property finds it lazily.
    /// </summary>
    static GamePlayMain myInstance;             //本Script自身のPublic更新用Instance
    /// <summary>
    /// ゲーム終了判定時にtrueになる
    /// </summary>
    private bool GameEndFlg = false;
    /// <summary>
    /// Static so other scripts can read it; false on each Awake and true from GameStart_Start
    /// onward.
    /// </summary>
    public static bool GameMainFlg = false;
    /// <summary>
    /// The guidance help prefab is instantiated in GameStart_Start only while this is false.
    /// </summary>
    private static bool HelpViweFlg = true;
    public MessageBox C_MessageBox;

    /// <summary>
    /// Rows by columns of the character's CSV text; column 0 holds a type code, whose first
    /// character is S, M or L on a question row and whose third character is the tag A..D on an
    /// answer row, and column 1 holds the text.
    /// </summary>
    private string[,] LoadCsvText;
    private string[] stQuestionText;                    //質問文章
    private string[] stAnswer_SearchTag;                //回答Tag
    private string[] stAnswer_Text;                     //回答文章
    private string[] stAnswer_Serif;                    //回答受け取るしゃべるセリフ
    /// <summary>
    /// Row 0 holds the row offsets of the four answer texts (1,3,5,7) and row 1 those of their
    /// replies (2,4,6,8), relative to the question row.
    /// </summary>
    private int[,] AnswerPlusGyou;						//回答+1を求める箇所(文章箇所or返答しゃべる箇所)

    /// <summary>
    /// 難易度別の質問indexの配列し記録
    /// </summary>
    private int[,] QuestionIndex = new int[3, QuestionMAX];
    /// <summary>
    /// Count of S questions found by QuestionIndexInit; QuestionSelect pre-decrements it and uses
    /// it as the top of the shuffled S stack, so it can go below zero once the stack is used up.
    /// The M and L counts below work the same way.
    /// </summary>
    private int QuestionTypeS_MaxIndex = 0;             //S質問数
    private int QuestionTypeM_MaxIndex = 0;             //M質問数
    private int QuestionTypeL_MaxIndex = 0;             //L質問数
    /// <summary>
    /// With the gauge below 30 a draw may take an S question, and above 65 an L question; otherwise
    /// M is used.
    /// </summary>
    private int QuestionTypeS_Loveline = 30;            //難易度S最低ライン
    private int QuestionTypeL_Loveline = 65;            //難易度L終了ライン
    /// <summary>
    /// Number of the question being asked, starting at 1; it is raised only after an answer's gauge
    /// animation ends, and the round ends once it exceeds 30.
    /// </summary>
    private int QaCount = 1;
    [SerializeField]
    private Animation AnimationLoveEffect;              //ハートエフェクトデータ
    private string PlayHartSoundName;                     //再生する音名


    [SerializeField]
    private UISprite uisLoveEffect;
    [SerializeField]
    private ParticleSystem[] psLoveEffect;
    public Transform tfBgParent;
    private GameObject goInstBg;
    /// <summary>
    /// One answer tag letter is appended for each answer, in order.
    /// </summary>
    private string QaAnswer;
    private int intAnswerIndex;                         //Index回答番号
    /// <summary>
    /// Gauge change of the last answer, kept so QuestionBack can give it back as a positive amount.
    /// </summary>
    private int intAnswerbackPoint;                     //戻し用の回答値
    /// <summary>
    /// Gauge change for answer tags A, B, C and D: +6, +3, -5 and -10.
    /// </summary>
    private int intAnswerPointA = 6;                    //GageUp:回答値SSS判定
    private int intAnswerPointB = 3;                    //GageUp:回答値SS判定
    private int intAnswerPointC = -5;                   //GageDown:回答値S判定
    private int intAnswerPointD = -10;                  //GageDown:回答値DD判定
    private int intLoveGargPoint;

	// Player List
	[SerializeField]
	private GameObject go_HeaderFrame_GamepLay;			//キャラの表示インスタンス先
	[SerializeField]
	private GameObject go_CharaSelect_Panel;			//キャラ選択画面『Panel』
    [SerializeField]
    private GameObject go_CharaSelect_Title;			//キャラ選択画面『チャラ名前』
	private string stFaceChange = string.Empty;			//繰り返しのキャラ切り替えスプライト名保存
	/// <summary>
	/// View that UIViewTypeChange switches to on the next message-box tap.
	/// </summary>
	private string stTapButtonEvent;					//表示表情種類

    [SerializeField]
    private GameObject goAnswerViewObj;
    /// <summary>
    /// Set by C and D answers and cleared by A and B answers; the next FastSerifView may then offer
    /// the video popup.
    /// </summary>
    private bool VideoViewPopUpFlg;                     //対応動画要求オンフラグ
    /// <summary>
    /// Set by QuestionBack so the next GameMainPlay shows the current question again instead of
    /// drawing a new one.
    /// </summary>
    private bool NoInitTextFlg;                         //質問を戻るボタンで無しフラグ
    private int VideoViewRandomNo;                      //乱数値
    /// <summary>
    /// Number of popups shown this round; no more are offered once it reaches 4.
    /// </summary>
    private int VideoViewLockCount;                     //動画スキップ回数保存
    private string PlayBGMName;                           //再生するBGM名
    private int AnimeChengCount;
    private int CharacterTypeNo;						//キャラ種類
    /// <summary>
    /// Expression passed to CharaFaceChange; QuestionSelect sets it to 1 for S, 5 for M and 4 for
    /// L, and AnswerNext sets it to 4, 3, 2 or 1 for tags A to D.
    /// </summary>
    private int FaceType;
    /// <summary>
    /// Expression of the current question, restored when the question is shown again after
    /// QuestionBack.
    /// </summary>
    private int FaceType_backMode;
    /// <summary>
    /// True only for a positive change; a change of zero counts as a fall.
    /// </summary>
    private bool GageUP;
    /// <summary>
    /// 回答記録情報
    /// </summary>
    private string stScvDataName;
    /// <summary>
    /// Saved record with one string per question group; characters 0..3 become '1' once answer tag
    /// A..D has been chosen for that question.
    /// </summary>
    private string[] stSaveCSV;                                                                   //CSV読み込み
    /// <summary>
    /// For each difficulty, the zero-based question-group number of each QuestionIndex entry,
    /// shuffled in step with it so the two arrays stay aligned.
    /// </summary>
    private int[,] SaveCSVIndexArray = new int[3, QuestionMAX];  //Indexのバックアップ
    /// <summary>
    /// Record entry of the question now shown, set by QuestionSelect.
    /// </summary>
    private int SaveCSVIndex;                                                                   //Index

    // デバッグ用
    public GameObject DebugLogObj;

    /// <summary>
    /// Returns the instance stored in Awake, or searches the scene for one if none is stored yet.
    /// </summary>
    public static GamePlayMain Instance					//他Script参照用statick
	{
		get
		{
			if (myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(GamePlayMain)) as GamePlayMain;
			}
			return myInstance;
		}
	}

    protected override void Vi_Init_NextSceneLoad()
    {
        if (goInstBg == null)
        {
            Destroy(goInstBg);
            goInstBg = null;
        }
    }

    /// <summary>
    /// ゲージアニメーション
    /// </summary>
    /// <param name="r_intLoveGargPoint"></param>
    /// <param name="r_intAnswerPoint"></param>
    /// <param name="ChangeNextView"></param>
    public void GamePlay_GageAnimeStart(int r_intLoveGargPoint, int r_intAnswerPoint, bool ChangeNextView = true)
    {
        // Target of the bar animation, clamped to 0..100; for example 98 + 6 gives 104 and becomes
        // 100, and 3 - 5 gives -2 and becomes 0.
        int intLoveGargPointTemp = r_intLoveGargPoint + r_intAnswerPoint;
        if (intLoveGargPointTemp < 0)
        {
            intLoveGargPointTemp = 0;
        }
        else if (intLoveGargPointTemp > VideoViewLoveGargPoint)
        {
            intLoveGargPointTemp = VideoViewLoveGargPoint;
        }

        if (r_intAnswerPoint > 0)
        {
            GageUP = true;
        }
        else
        {
            GageUP = false;
        }


        Hashtable hashtable = new Hashtable();
        {
            // The field takes the new value at once while the bar animates from the passed start
            // value to the clamped target; both clamp the same way, so they agree when the field
            // itself is passed in.
            intLoveGargPoint += r_intAnswerPoint;
            if (intLoveGargPoint < 0)
            {
                intLoveGargPoint = 0;
            }
            else if (intLoveGargPoint > VideoViewLoveGargPoint)
            {
                intLoveGargPoint = VideoViewLoveGargPoint;
            }

            hashtable.Add("from", r_intLoveGargPoint);
            hashtable.Add("to", intLoveGargPointTemp);
            hashtable.Add("time", 0.7f);

            // Forward path after an answer: a 1 s delay, colour tweens in red for a rise or blue
            // for a fall, and particle emission of 40 for the strong tags A and D and 10 for B and
            // C.
            if (ChangeNextView == true)
            {
                hashtable.Add("delay", 1f);
                //ゲージエフェクトのカラーアニメーション
                C_Gage.Twc_GazeHart.delay = 1f;
                C_Gage.Twc_GazeHart.to = GageUP ? new Color32(249, 114, 114, 255) : new Color32(153, 144, 255, 255);
                C_Gage.Twc_GazeHart.Play();
                //ゲージのカラーアニメーション
                C_Gage.Twc_MainGaze.delay = 1f;
                C_Gage.Twc_MainGaze.to = GageUP ? new Color32(249, 114, 114, 255) : new Color32(153, 144, 255, 255);
                C_Gage.Twc_MainGaze.Play();

                psLoveEffect[0].startColor = GageUP ? new Color32(255, 45, 197, 255) : new Color32(0, 55, 255, 255);
                switch (stAnswer_SearchTag[intAnswerIndex])
                {
                    case "A":
                        psLoveEffect[0].emissionRate = 40;
                        break;
                    case "B":
                        psLoveEffect[0].emissionRate = 10;
                        break;
                    case "C":
                        psLoveEffect[0].emissionRate = 10;
                        break;
                    case "D":
                        psLoveEffect[0].emissionRate = 40;
                        break;
                }
            }

        }
        // iTween calls these methods by name on this GameObject: each frame's value goes to
        // GamePlay_GageAnime, and on completion the quiz either moves on or returns to the
        // question after an undo.
        hashtable.Add("onupdate", "GamePlay_GageAnime");
        if (ChangeNextView == true)
        {
            hashtable.Add("oncomplete", "GamePlay_EndGargAnime");
        }
        else
        {
            hashtable.Add("oncomplete", "GamePlay_EndGargAnime_BackAnswer");
        }

        hashtable.Add("oncompletetarget", base.gameObject);
        iTween.ValueTo(base.gameObject, hashtable);
        hashtable = null;

        // The reply view is shown at once while the gauge is still delayed; the next question
        // waits for the tween to complete, which shows the tap button again.
        if (ChangeNextView == true)
        {
            UIViewTypeChange("AnswerSerifView");
        }
    }

    /// <summary>
	/// ゲージの増減を反映(iTween.OnUpdate)
	/// </summary>
	void GamePlay_GageAnime(int r_fGarg)
    {
        this.C_Gage._GageDataSet(r_fGarg);
    }

    /// <summary>
    /// ゲージ増減反映終了時のEventメソッド(iTween.OnComplete)
    /// </summary>
    void GamePlay_EndGargAnime()
    {
        // QaCount is raised here, after the animation, so the question number advances only once
        // the gauge change has finished.
        StopTweenS();
        //回答数＋Eventを通す
        QaCount++;
        C_MessageBox.TapButtonView(true);
    }

    /// <summary>
    /// ゲージ増減反映終了時のEventメソッド(iTween.OnComplete)
    /// </summary>
    void GamePlay_EndGargAnime_BackAnswer()
    {
        // QaCount is not raised after an undo, and FastSerifView shows the same question again
        // because NoInitTextFlg is set.
        StopTweenS();
        UIViewTypeChange("FastSerifView");
        C_MessageBox.TapButtonView(true);
    }

    /// <summary>
    /// ゲージ増加エフェクトフレーム等の初期化
    /// </summary>
    void StopTweenS()
    {
        // Stops every iTween and returns both colour tweens and sprites to white, so the next
        // answer starts from the plain gauge.
        iTween.Stop();
        C_Gage.Twc_GazeHart.ResetToBeginning();
        C_Gage.Twc_GazeHart.enabled = false;
        C_Gage.uis_GazeHart.color = Color.white;

        C_Gage.Twc_MainGaze.ResetToBeginning();
        C_Gage.Twc_MainGaze.enabled = false;
        C_Gage.uis_MainGaze.color = Color.white;
    }

    protected override void Game_IAwake()
    {
        myInstance = this;
        GameMainFlg = false;
    }

    /// <summary>
    /// Only opens character selection; the quiz itself starts in GameStart_Init.
    /// </summary>
    protected override void Game_IStart()
    {
        TopSceneController.TopSceneFlg = false;
        // Cleared at the start so the new-ending flag is true only when this round sets it.
        App_MainManager.Instance._NewEndingView = false;

        // シーン始め「ゲーム」スタート
        GameManager.GamePlayFlg = true;
        // ヘッダーフレーム非表示
        go_HeaderFrame_GamepLay.SetActive(false);

        // キャラクター選択パネルスタート
        go_CharaSelect_Panel.SetActive(true);
        go_CharaSelect_Panel.GetComponent<CharaSelect_Main>().CharaSelect_Init();

        BtnActController.ButtonPushFlag(true);
        AdsViewSeting.Instance.InitadsView(false, false, false, true, false);
    }

    /// <summary>
    /// Runs after a character is chosen: it frees the selection UI, loads that character's CSV,
    /// builds the question stacks and sets the gauge to 50, and then plays the start effect named
    /// with GameStart_Start.
    /// </summary>
    public void GameStart_Init()
    {
        if (null != go_CharaSelect_Panel)
        {
            Destroy(go_CharaSelect_Panel);
            go_CharaSelect_Panel = null;
        }
        if (null != go_CharaSelect_Title)
        {
            Destroy(go_CharaSelect_Title);
            go_CharaSelect_Title = null;
        }

        Resources.UnloadUnusedAssets();

        CharacterTypeNo = App_MainManager.Instance._CharacterNo;
        App_MainManager.Instance.CSVLoad(CharacterTypeNo);

        GameSoundSet("MAIN_GamePlay");
        InitGetComponent();
        InitVariableSet();
        InitViewSet();
        InitTextData();

        //　ヘッダーフレーム表示
        go_HeaderFrame_GamepLay.SetActive(true);

        // Each round starts at the middle of the 0..100 gauge.
        intLoveGargPoint = 50;
        C_Gage._GageDataSet(intLoveGargPoint);

        // Characters 1 to 3 each have a BGM; any other number leaves PlayBGMName unset.
        switch (CharacterTypeNo)
        {
            case 1:
                PlayBGMName = "BGM_GameMain_A";
                break;
            case 2:
                PlayBGMName = "BGM_GameMain_B";
                break;
            case 3:
                PlayBGMName = "BGM_GameMain_C";
                break;
        }

        GC.C_AudioManager._SetData(PlayBGMName, enumSoundType.BGM, false, 0.4f, true);
        GC.C_AudioManager._Play(PlayBGMName);

        MessageBox.Instance.TextViewSeting(CharacterTypeNo, string.Empty, false);

        C_TextField.uLbQuestionNumber.text = "01";

        AdsViewSeting.Instance.InitadsView(true, false, false, true, false);
        Effect_Manager.Effect_Reverse("GameStart_Start", true);
    }

    /// <summary>
    /// Registers TapButtonEvent as the message box's tap callback, which drives the view cycle, and
    /// then opens the first question through FastSerifView.
    /// </summary>
    public void GameStart_Start()
    {
        if (!HelpViweFlg)
        {
            MyMethod._ObjectInstanceStart("Guidance/Guidance_Help", GameObject.FindWithTag("MainPanel").transform.FindChild("_SettingObject").transform, Vector3.one, new Vector3(0f, -55f, 0f));
        }

        GameMainFlg = true;

        BtnActController.ButtonPushFlag(true);	                        // ボタン使用を「可」に設定
        MessageBox.Instance.Set_SendMessage(base.gameObject, "TapButtonEvent");
        CharaFaceChange(GameManager.enumSceneType.AnimationChange, CharacterTypeNo, 1);
        UIViewTypeChange("FastSerifView");
    }    

	/// <summary>
	/// コンポーネントの初期化
	/// </summary>
	void InitGetComponent()
	{
	}

	/// <summary>
	/// 変数の初期化
	/// </summary>
	void InitVariableSet()
	{
	}

	/// <summary>
	/// 表示グラフィックの初期化
	/// </summary>
	void InitViewSet()
	{
		C_TextField.uLbAnswer_A.text = string.Empty;
		C_TextField.uLbAnswer_B.text = string.Empty;
		C_TextField.uLbAnswer_C.text = string.Empty;
		C_TextField.uLbAnswer_D.text = string.Empty;
	}

	/// <summary>
	/// 問題更新時に呼び出し：ゲームメインスタート
	/// </summary>
	private void GameMainPlay()
	{
		// Answer labels are cleared first; QAText_View fills them again when QuestionSerifView
		// reveals the answers.
		InitViewSet();
        // A normal pass draws a new question; after QuestionBack the previous texts are still in
        // the arrays, so only the number and the expression are restored.
        if (NoInitTextFlg == false)
        {
            SetTextData(QaCount);
        }
        else
        {
            C_TextField.uLbQuestionNumber.text = QaCount.ToString("00");
            FaceType = FaceType_backMode;
            CharaFaceChange(GameManager.enumSceneType.GamePlay, CharacterTypeNo, FaceType);
            NoInitTextFlg = false;
        }
    
        //回答ボタン情報初期化
        InitAnsButton();
	}

    /// <summary>
    /// Handles one question's cycle: FastSerifView shows the question text, QuestionSerifView
    /// reveals the answers, and AnswerSerifView shows the reply, each setting the view that the
    /// next tap leads to.
    /// </summary>
    public void UIViewTypeChange(string Type)
    {
        switch (Type)
        {
            case "FastSerifView":
                // The popup is offered only after a C or D answer, while the gauge is under 100
                // and fewer than 4 popups have been shown; the flag is cleared before the draw, so
                // one answer gives one chance.
                if (VideoViewPopUpFlg == true && intLoveGargPoint < VideoViewLoveGargPoint && VideoViewLockCount < VideoViewLockMAX)
                {
                    VideoViewPopUpFlg = false;
                    // Range with ints excludes the maximum, so the value is 0..100.
                    VideoViewRandomNo = UnityEngine.Random.Range(0, 101);
                    //0%～30%でショートカット
                    if (VideoViewRandomNo <= VideoViewLockRatio)
                    {
                        VideoViewLockCount++;
                        WindowPopUpMenuOPEN("AdsVideoPopUp");
                        return;
                    }
                }
                // QaCount passes 30 only after the thirtieth answer, so this check runs before the
                // next question is drawn.
                if (QaCount > QuestionMAX)
                {
                    GameEndFlg = true;
                    BtnActController.ButtonPushFlag(false);
                    ResultsGameEnd();
                    return;
                }

                stTapButtonEvent = "QuestionSerifView";
                // The answer panel stays hidden until the player taps past the question text.
                QAText_ViewAnimation(false);
                GameMainPlay();
                C_MessageBox.TapButtonView(true);
                C_MessageBox.TextViewSeting(CharacterTypeNo, stQuestionText[1], true);
                break;
            // Returns early so the expression is left unchanged while the answer buttons are up.
            case "QuestionSerifView":
                C_MessageBox.TapButtonView(false);
                QAText_ViewAnimation(true);
                return;
            case "AnswerSerifView":
                stTapButtonEvent = "FastSerifView";
                QAText_ViewAnimation(false);
                C_MessageBox.TextViewSeting(CharacterTypeNo, stAnswer_Serif[intAnswerIndex], true);
                break;
        }

        // Applied after the question or reply so the face matches the FaceType set by
        // QuestionSelect or AnswerNext.
        CharaFaceChange(GameManager.enumSceneType.GamePlay, CharacterTypeNo, FaceType);
    }
    /// <summary>
    /// メッセージボックスからのメソッド
    /// </summary>
    public void TapButtonEvent()
    {
        // Called by the message box on each tap, as registered in GameStart_Start.
        UIViewTypeChange(stTapButtonEvent);
    }	
	///////////////////////////////////////////
	#region	各種Tex操作
	///////////////////////////////////////////
	private void InitTextData()
	{
        // Needs App_MainManager.CSVLoad to have run for this character, which GameStart_Init does
        // just before.
        LoadCsvText = App_MainManager.Instance.Text_LoadCSV;
		this.stQuestionText = new string[2];
		this.stAnswer_SearchTag = new string[intMaxAnswer];
		this.stAnswer_Text = new string[intMaxAnswer];
		this.stAnswer_Serif = new string[intMaxAnswer];

        // Save key of the answer record for each character; numbers outside 1..3 leave it unset.
        switch (CharacterTypeNo)
        {
            case 1:
                stScvDataName = "GameSCV_A";
                break;
            case 2:
                stScvDataName = "GameSCV_B";
                break;
            case 3:
                stScvDataName = "GameSCV_C";
                break;
        }
        // One record string per question group, read by QAText_View and updated by AnswerNext.
        stSaveCSV = App_DataManager.Instance._ReturnGameData_Arraystring(stScvDataName);
        SaveCSVIndex = 0;
        // Indexing comes first because the shuffle permutes only the entries that
        // QuestionIndexInit counted.
        QuestionIndexInit();
        QuestionShuffle();
    }

    private void SetTextData(int r_QuestionNo)
    {
        int intGyouSelectNo;
        //質問数選択
        intGyouSelectNo = QuestionSelect();
        // QuestionSelect has just set FaceType for this question; it is saved so an undo can
        // restore it after AnswerNext has changed it.
        FaceType_backMode = FaceType;
        // Recreated on each call so every question starts from the ordered offsets before
        // shuffling.
        AnswerPlusGyou = new int[,] { { 1, 3, 5, 7 }, { 2, 4, 6, 8 } };

        //テキスト更新
        C_TextField.uLbQuestionNumber.text = r_QuestionNo.ToString("00");
        // First character of the question row's type code, its difficulty letter.
        stQuestionText[0] = LoadCsvText[intGyouSelectNo, 0].Substring(0, 1);
        stQuestionText[1] = LoadCsvText[intGyouSelectNo, 1];

        //質問答えのシャッフル処理：答えランダム設定
        int i = 0; int intRandomNo = 0; int intTemp = 0;
        // Each column is swapped with a random column in the same step for both rows, so an answer
        // text at offset 3 stays with its reply at offset 4.
        for (i = 0; i < AnswerPlusGyou.GetLength(1); i++)
        {
            intRandomNo = UnityEngine.Random.Range(0, AnswerPlusGyou.GetLength(1));
            intTemp = AnswerPlusGyou[0, i];
            AnswerPlusGyou[0, i] = AnswerPlusGyou[0, intRandomNo];
            AnswerPlusGyou[0, intRandomNo] = intTemp;

            intTemp = AnswerPlusGyou[1, i];
            AnswerPlusGyou[1, i] = AnswerPlusGyou[1, intRandomNo];
            AnswerPlusGyou[1, intRandomNo] = intTemp;
        }

        // The third character of each answer row's type code is the tag A..D that sets the score,
        // so the shuffled display slot has no bearing on scoring.
        stAnswer_SearchTag[0] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 0], 0].Substring(2, 1);
        stAnswer_SearchTag[1] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 1], 0].Substring(2, 1);
        stAnswer_SearchTag[2] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 2], 0].Substring(2, 1);
        stAnswer_SearchTag[3] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 3], 0].Substring(2, 1);

        stAnswer_Text[0] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 0], 1];
        stAnswer_Text[1] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 1], 1];
        stAnswer_Text[2] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 2], 1];
        stAnswer_Text[3] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[0, 3], 1];

        stAnswer_Serif[0] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[1, 0], 1];
        stAnswer_Serif[1] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[1, 1], 1];
        stAnswer_Serif[2] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[1, 2], 1];
        stAnswer_Serif[3] = LoadCsvText[intGyouSelectNo + AnswerPlusGyou[1, 3], 1];
    }

    /// <summary>
    /// Fills answer slot r_Index. The tag picks the background colour, and the background is hidden
    /// while this question's saved record still has '0' for that tag, so only tags chosen in an
    /// earlier pick are marked.
    /// </summary>
    private void QAText_View(int r_Index)
    {
        Color32 color32 = new Color32(0, 0, 0, 255);
        bool BoolTemp = true;
        switch (stAnswer_SearchTag[r_Index])
        {
            case "A":
                if (stSaveCSV[SaveCSVIndex][0] == '0')
                { BoolTemp = false; }
                color32 = new Color32(255, 0, 82, 255);
                break;
            case "B":
                if (stSaveCSV[SaveCSVIndex][1] == '0')
                { BoolTemp = false; }
                color32 = new Color32(255, 128, 181, 255);
                break;
            case "C":
                if (stSaveCSV[SaveCSVIndex][2] == '0')
                { BoolTemp = false; }
                color32 = new Color32(81, 206, 255, 255);
                break;
            case "D":
                if (stSaveCSV[SaveCSVIndex][3] == '0')
                { BoolTemp = false; }
                color32 = new Color32(0, 79, 255, 255);
                break;
            default:
                Debug.Log("ViewQAText: NoIndex");
                break;
        }

        switch (r_Index)
        {
            case 0:
                C_TextField.uLbAnswer_A.text = stAnswer_Text[r_Index];                              // Aに回答を表示
                C_TextField.uisBackImg_A.enabled = BoolTemp;
                C_TextField.uisBackImg_A.color = color32;
                break;
            case 1:
                C_TextField.uLbAnswer_B.text = stAnswer_Text[r_Index];                              // Bに回答を表示
                C_TextField.uisBackImg_B.enabled = BoolTemp;
                C_TextField.uisBackImg_B.color = color32;
                break;
            case 2:
                C_TextField.uLbAnswer_C.text = stAnswer_Text[r_Index];                              // Cに回答を表示
                C_TextField.uisBackImg_C.enabled = BoolTemp;
                C_TextField.uisBackImg_C.color = color32;
                break;
            case 3:
                C_TextField.uLbAnswer_D.text = stAnswer_Text[r_Index];                              // Dに回答を表示
                C_TextField.uisBackImg_D.enabled = BoolTemp;
                C_TextField.uisBackImg_D.color = color32;
                break;
            default:
                Debug.Log("ViewQAText: NoIndex");
                break;
        }
    }
    /// <summary>
    /// Showing the panel also fills all four slots, plays the frame animation and enables the
    /// buttons; hiding it only deactivates the objects.
    /// </summary>
    private void QAText_ViewAnimation(bool ViewFlg)
    {
        goAnswerViewObj.SetActive(ViewFlg);
        C_AnswerButton.goAseButtonParent.SetActive(ViewFlg);
        if (ViewFlg == true)
        {
            for (int i = 0; i < intMaxAnswer; i++)
            {
                QAText_View(i);
            }
            C_TextField.AmAnswerWaku.Play();
            PlayAnsButton();
        }
    }
    /// <summary>
    /// Walks question groups 1..59 of 9 rows each; group i starts at row 9*(i-1)+1, so group 1
    /// starts at row 1 and group 2 at row 10. Its first letter files it under S, M or L with record
    /// index i-1, and each difficulty can hold at most 30 entries.
    /// </summary>
    private void QuestionIndexInit()
    {
        QuestionTypeS_MaxIndex = 0;
        QuestionTypeM_MaxIndex = 0;
        QuestionTypeL_MaxIndex = 0;

        if (LoadCsvText == null)
        {
            Debug.Log(">>>>>QuestionIndexInit: LoadCsvText=null");
            return;
        }

        for (int i = 1; i < intCSVMaxQuestion; i++)
        {
            int intIntervalIndex = intQuestionGroupRange * (i - 1) + 1;
            switch (LoadCsvText[intIntervalIndex, 0].Substring(0, 1))
            {
                case "S":
                    QuestionIndex[0, QuestionTypeS_MaxIndex] = intIntervalIndex;
                    SaveCSVIndexArray[0, QuestionTypeS_MaxIndex] = i - 1;
                    QuestionTypeS_MaxIndex++;
                    break;
                case "M":
                    QuestionIndex[1, QuestionTypeM_MaxIndex] = intIntervalIndex;
                    SaveCSVIndexArray[1, QuestionTypeM_MaxIndex] = i - 1;
                    QuestionTypeM_MaxIndex++;
                    break;
                case "L":
                    QuestionIndex[2, QuestionTypeL_MaxIndex] = intIntervalIndex;
                    SaveCSVIndexArray[2, QuestionTypeL_MaxIndex] = i - 1;
                    QuestionTypeL_MaxIndex++;
                    break;
            }
        }
    }

    /// <summary>
    /// Swaps each entry of a difficulty with one at a random position from 1 to count-1, because
    /// Range(1, n) excludes n, and moves QuestionIndex and SaveCSVIndexArray together.
    /// </summary>
    private void QuestionShuffle()
    {
        int intTemp;
        int intSaveTemp;
        int[] Max_QuestionIndex = new int[] { QuestionTypeS_MaxIndex, QuestionTypeM_MaxIndex, QuestionTypeL_MaxIndex };

        for (int i = 0; i < Max_QuestionIndex.Length; i++)
        {
            int intRandomNo = 0;
            for (int j = 0; j < Max_QuestionIndex[i]; j++)
            {
                intRandomNo = UnityEngine.Random.Range(1, Max_QuestionIndex[i]);
                intTemp = this.QuestionIndex[i, j];
                intSaveTemp = this.SaveCSVIndexArray[i, j];
                this.QuestionIndex[i, j] = this.QuestionIndex[i, intRandomNo];
                this.SaveCSVIndexArray[i, j] = this.SaveCSVIndexArray[i, intRandomNo];
                this.QuestionIndex[i, intRandomNo] = intTemp;
                this.SaveCSVIndexArray[i, intRandomNo] = intSaveTemp;
            }
        }
    }
    /// <summary>
    /// 抽選する質問を決める
    /// </summary>
    /// <returns>CSV行index</returns>
    private int QuestionSelect()
    {
        //確立係数0～1、0～19
        int intTemp = UnityEngine.Random.Range(1, 20);
        // Range(1, 20) yields 1..19, so 12 of 19 draws (8..19) may use S or L depending on the
        // gauge; all other draws, and a used-up S or L stack, fall through to M.
        if (intTemp > 7)
        {
            if (intLoveGargPoint < QuestionTypeS_Loveline)
            {
                // The pre-decrement pops the top of the shuffled stack; once the count is negative
                // this test keeps failing, and M is used.
                if (--QuestionTypeS_MaxIndex >= 0)
                {
                    FaceType = 1;
                    // The record index comes from the same slot, so the saved tags match the drawn
                    // question.
                    SaveCSVIndex = SaveCSVIndexArray[0, QuestionTypeS_MaxIndex];
                    return QuestionIndex[0, QuestionTypeS_MaxIndex];
                }
            }
            else if (intLoveGargPoint > QuestionTypeL_Loveline)
            {
                if (--QuestionTypeL_MaxIndex >= 0)
                {
                    FaceType = 4;
                    SaveCSVIndex = SaveCSVIndexArray[2, QuestionTypeL_MaxIndex];
                    return QuestionIndex[2, QuestionTypeL_MaxIndex];
                }
            }
        }

        if (--QuestionTypeM_MaxIndex >= 0)
        {
            FaceType = 5;
            SaveCSVIndex = SaveCSVIndexArray[1, QuestionTypeM_MaxIndex];
            return QuestionIndex[1, QuestionTypeM_MaxIndex];
        }
        else
        {
            // With the M stack used up, the first M entry is returned for every further question.
            SaveCSVIndex = SaveCSVIndexArray[1, 0];
            return QuestionIndex[1, 0];
        }
    }
    //問題時差し込み演出
    private void QuestionImageProcessing()
    {
        int intRandomNo = UnityEngine.Random.Range(1, 5 + 1);
        if (goInstBg != null)
        {
            Destroy(goInstBg);
            goInstBg = null;
        }
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Popup result: AdsVideoPlay undoes the last answer, and AdsVideoNoPlay goes on to the next
    /// question with no second popup because the flag is already cleared.
    /// </summary>
    protected override void GameManager_WindowPopUpMenuCLOSE(string m_PopUpType)
    {
        switch (m_PopUpType)
        {
            case "AdsVideoPlay":
                C_MessageBox.TapButtonView(false);
                QuestionBack();
                break;
            case "AdsVideoNoPlay":
                UIViewTypeChange("FastSerifView");
                break;
        }
    }

    private void QuestionBack()
    {
        // Keeps QaCount from going below zero.
        if (QaCount > 0)
        {
            QaCount--;
            // QaAnswer holds one tag per answer; the last is for question QaCount after the
            // decrement, so cutting to QaCount - 1 characters removes that last answer.
            QaAnswer = QaAnswer.Substring(0, QaCount - 1);
        }
        NoInitTextFlg = true;
        // Only C and D answers set the popup flag, so the stored point is -5 or -10, and its
        // absolute value raises the gauge back; for example 40 after a D returns to 50, unless the
        // fall was clamped at 0.
        intAnswerbackPoint = Math.Abs(intAnswerbackPoint);
        // ChangeNextView false skips the delay and effects and ends in
        // GamePlay_EndGargAnime_BackAnswer.
        GamePlay_GageAnimeStart(intLoveGargPoint, intAnswerbackPoint, false);
    }
    /// <summary>
    /// X is the answer slot 0..3; the tag in that slot sets the score, expression, effect sprite
    /// and sound, and marks the tag as chosen in this question's record.
    /// </summary>
    private void AnswerNext(int X)
    {
        int intAnswerPoint = 0;
        char[] chaTemmp = stSaveCSV[SaveCSVIndex].ToCharArray();
        // Answers are ignored once the round has ended.
        if (GameEndFlg == false)
        {
            QaAnswer = QaAnswer + stAnswer_SearchTag[X];
            intAnswerIndex = X;
            Debug.Log("AnswerNext=" + QaCount + QaAnswer);
            switch (stAnswer_SearchTag[X])
            {
                case "A":
                    chaTemmp[0] = '1';
                    FaceType = 4;
                    VideoViewPopUpFlg = false;
                    intAnswerPoint = intAnswerPointA;
                    uisLoveEffect.spriteName = "StatusUp2";
                    PlayHartSoundName = "SE_LoveUpSuper";
                    AnimationLoveEffect.Play();
                    break;
                case "B":
                    chaTemmp[1] = '1';
                    FaceType = 3;
                    VideoViewPopUpFlg = false;
                    intAnswerPoint = intAnswerPointB;
                    uisLoveEffect.spriteName = "StatusUp";
                    PlayHartSoundName = "SE_LoveUp";
                    AnimationLoveEffect.Play();
                    break;
                case "C":
                    chaTemmp[2] = '1';
                    FaceType = 2;
                    VideoViewPopUpFlg = true;
                    intAnswerPoint = intAnswerPointC;
                    uisLoveEffect.spriteName = "StatusDown";
                    PlayHartSoundName = "SE_LoveDown";
                    AnimationLoveEffect.Play();
                    break;
                case "D":
                    chaTemmp[3] = '1';
                    FaceType = 1;
                    VideoViewPopUpFlg = true;
                    intAnswerPoint = intAnswerPointD;
                    uisLoveEffect.spriteName = "StatusDown2";
                    PlayHartSoundName = "SE_LoveDownSuper";
                    AnimationLoveEffect.Play();
                    break;
            }
            // The record string is rebuilt from the edited characters; it is written to storage
            // only in ResultsGameEnd.
            stSaveCSV[SaveCSVIndex] = new string(chaTemmp);
            intAnswerbackPoint = intAnswerPoint;
            GC.C_AudioManager._Play(PlayHartSoundName);
            GamePlay_GageAnimeStart(intLoveGargPoint, intAnswerPoint);

        }
    }
    /// <summary>
    /// 回答ボタンタップ不能にする
    /// </summary>
    private void InitAnsButton()
    {
        // Greys out and disables the four buttons while the question text shows; intArgument
        // stores each button's slot number.
        for (int i = 0; i < C_AnswerButton.MAXIndex; i++)
        {
            C_AnswerButton.uibColorAseButtonS[i].enabled = false;
            C_AnswerButton.bcAseButtonS[i].enabled = false;
            C_AnswerButton.gbmAseButtonS[i].intArgument = i;
            C_AnswerButton.uiwAseButtonS[i].color = new Color32(128, 128, 128, 255);
        }
    }
    /// <summary>
    /// Enables the buttons and the game-button flag again once the answers are visible.
    /// </summary>
    private void PlayAnsButton()
    {
        for (int i = 0; i < C_AnswerButton.MAXIndex; i++)
        {
            C_AnswerButton.bcAseButtonS[i].enabled = true;
            C_AnswerButton.uiwAseButtonS[i].color = Color.white;
            C_AnswerButton.uibColorAseButtonS[i].enabled = true;
        }
        BtnActController.GameButtonFlg = true;    // ボタン使用を「可」に設定
    }
    /// <summary>
    /// 開発時デバッグ確認用メソッド:エンディング3分割確認用
    /// </summary>
    /// <param name="ResultNo">表示対象エンディング</param>
    private void Debug_ResultsGameEnd(int ResultNo)
    {
        GameEndFlg = true;
        BtnActController.ButtonPushFlag(false);        
        // Each case sets a gauge value inside one ending band of ResultsGameEnd: 10 gives ending
        // 1, 31 gives 2, 61 gives 3 and 86 gives 4.
        switch (ResultNo)
        {
            case 1:
                intLoveGargPoint = 10;
                break;
            case 2:
                intLoveGargPoint = 31;
                break;
            case 3:
                intLoveGargPoint = 61;
                break;
            case 4:
                intLoveGargPoint = 86;
                break;
        }
        ResultsGameEnd();
    }

    private void ResultsGameEnd()
    {
        App_MainManager.Instance._LoveGagePercentage = intLoveGargPoint;
        // Bands: above 85 gives gallery 4, above 55 gives 3, above 25 gives 2, and anything else
        // gives 1; for example a gauge of 70 gives 3, and exactly 85 also gives 3.
        if (intLoveGargPoint > 85)
        { App_MainManager.Instance._GalleryNo = 4; }
        else if (intLoveGargPoint > 55)
        { App_MainManager.Instance._GalleryNo = 3; }
        else if (intLoveGargPoint > 25)
        { App_MainManager.Instance._GalleryNo = 2; }
        else
        { App_MainManager.Instance._GalleryNo = 1; }

        //新規エンディング条件チエック
        string stGalleryName = "Gallery_Chara" + CharacterTypeNo.ToString("00");
        // Flag character for this ending in the character's gallery record; '0' means the ending
        // has not been seen yet, so it is marked '1' and _NewEndingView is set for the following
        // scenes.
        int intGalleryIndex = App_MainManager.Instance._GalleryNo - 1;
        int intGalleryFlag = int.Parse(App_DataManager.Instance._ReturnGameData_char(stGalleryName, intGalleryIndex).ToString());
        
        //ギャラリー記録
        if (intGalleryFlag == 0)
        {
            App_MainManager.Instance._NewEndingView = true;
            App_DataManager.Instance._SAVEdate(stGalleryName, intGalleryIndex, '1');
        }
        //質問回答保存
        App_DataManager.Instance._SAVEArraydate(stScvDataName, stSaveCSV);

        // Runs after both records are saved; the BGM is stopped and SceneLoad is loaded next.
        GC.C_AudioManager._StopEffect(PlayBGMName, 0.8f);
        SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneLoad");
    }
    void DebugLog()
    {
        if (DebugLogObj != null)
        {
            string StrTemp = string.Empty;
            // Lists answers as {[01]=A}, with a line break before every sixth entry, starting from
            // entry 1.
            for (int X = 0; X < QaAnswer.Length; X++)
            {
                if (X % 6 == 0)
                { StrTemp += "\n"; }
                StrTemp += "{[" + (X + 1).ToString("00") + "]=" + QaAnswer[X] + "}  ";
            }
            DebugLogObj.GetComponent<UILabel>().text = StrTemp;
            Debug.Log(StrTemp);
        }
    }
    #endregion
}
