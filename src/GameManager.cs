/*
 * Serves as the base MonoBehaviour for each scene's manager: Awake and Start run setup shared by
 * every scene, then call virtual hooks that subclasses override. Start loads the gallery cache and
 * registers sounds, first a shared set (only while the static AwakeFlg is still false) and then
 * the set for the loaded scene. It then plays an intro effect, handing it the method name
 * SceneLoad_NewScene. SceneLoadSetting_Next stores a target scene and plays an outro effect named
 * to SceneLoad_NEXT, which resets shared data and loads that scene. The popup methods put window
 * prefabs under the object tagged EffectPanel and track the current one in goPopUpMenu, while the
 * gallery methods read and save per-character unlock strings through App_DataManager.
 */
using UnityEngine;
using MyLibrary;
/*
    配置オブジェクトGameManagerにアタッチするスクリプトです.
    シーン開始時に初期設定処理を行なったりします.
    各シーン用のGameManagerスクリプトから継承して使用します.

    Script用GameObject:Hierarchy_GameManager
    スプライトオブジェクト呼出--CallObject.prefab->Hierarchy_GameManager

    Game_IAwake(...)
        ゲームマネージャの初期設定処理等を記述

    Game_IStart(...)
        ゲームマネージャの初期設定処理等を記述
 */

/// <summary>
/// Game manager.
/// 
/// Script用GameObject:Hierarchy_GameManager
/// スプライトオブジェクト呼出--CallObject.prefab->Hierarchy_GameManager
/// 
/// Game_IAwake(...)
///     ゲームマネージャの初期設定処理等を記述
/// 
/// Game_IStart(...)
///     ゲームマネージャの初期設定処理等を記述
/// </summary>
public class GameManager : MonoBehaviour {

    //*******************************************************************
    //  ゲームマネージャーフラグ
    //*******************************************************************
    //GameManagerの初回起動フラグ
    private static bool GameManagerInitFlg = false;

    //Game_IAwakeメソッドの初回起動フラグ(主に音楽設定で必要です)
    private static bool AwakeFlg = false;

    //ゲームプレイ中フラグ
    public static bool GamePlayFlg = false;

    //*******************************************************************
    //  シーンロード用ゲームマネージャメソッド
    //*******************************************************************
    //次のロードするシーン名
    private string NextLoadSceneName;

    //読み込み表示画面演出
    private EffectMainType EfMaintype;

    //*******************************************************************
    //  ポップアップ用変数
    //*******************************************************************
    //PopUp用Menu指定
    [HideInInspector]
    public GameObject goPopUpMenu;
    //PopUp用親取得
    private Transform tfPopUpMenuParent;
    //PopUpのタイプ取得
    private string PopUpType;

    //*******************************************************************
    //  Awake使用メソッド
    //  ゲームマネージャ全般の初期設定
    //  難しい設定はGame_IAwake継承メソッドで記述
    //*******************************************************************
    /// <summary>
    /// Awake this instance.
    /// 継承メソッドGame_IAwakeで設定してください
    /// </summary>
    public void Awake(){
        //各種ボタン抑制解除
        BtnActController.ButtonPushFlag(false);

        //ゲームマネージャ初回起動フラグ変更
        if (GameManagerInitFlg == false) 
            GameManagerInitFlg = true;

        // Awake passes false to BtnActController.ButtonPushFlag before the subclass hook runs, and
        // the matching true call comes later from SceneLoad_NewScene. The static
        // GameManagerInitFlg set above stays true for the rest of the process, because statics
        // outlive scene loads. Game_IAwake runs last, so a subclass sees this shared state.
        Game_IAwake();
    }

    #region Awake継承メソッド
    //*******************************************************************
    //  Awake継承メソッド
    //  char的には
    //      全ての画面（シーン）共通の初期設定→Awake
    //      各画面（シーン）用の初期設定→Game_Awake
    //  呼び出しは自動でされるので基本的には触らない
    //*******************************************************************
    /// <summary>
    /// Game_s awake.
    /// </summary>
    protected virtual void Game_IAwake(){

    }
    #endregion

    //*******************************************************************
    //  Start使用メソッド
    //  ゲームマネージャ全般の初期設定
    //  難しい設定はGame_IStart継承メソッドで記述
    //*******************************************************************
    /// <summary>
    /// Start this instance.
    /// 継承メソッドGame_IStartで設定してください
    /// </summary>
    private void Start(){
        //シーンロードに使用する表示用設定
        SceneLoadSetting_NewScene();

        //ギャラリ用データをロード
        GalleryData_LoadtoSet();

        //最初の起動時に使うサウンド設定(メインデータと呼ばれる物です)
        if (!AwakeFlg ) {
            // AwakeFlg is static, so the shared MainDataAwake sounds are registered only on the
            // first Start in the process and not after later scene loads. GameSoundSet begins
            // every call with _Destroy(false), so the per-scene call below runs that step again
            // after this set is registered.
            GameSoundSet("MainDataAwake");
            AwakeFlg = true;
        }

        //各画面ごとのサウンド設定
        GameSoundSet();

        // The subclass hook runs after the gallery cache is filled and the scene's sound data is
        // registered, so an override sees both already in place.
        Game_IStart();

        //ツィーンアルファアニメーションを再生・停止を指定
        Effect_Manager.Effect_TweenAlphaPlaySetting(true);
    }

    #region Start継承メソッド
    //*******************************************************************
    //  Start継承メソッド
    //  char的には
    //      全ての画面（シーン）共通の初期設定→Start
    //      各画面（シーン）用の初期設定→Game_IStart
    //  呼び出しは自動でされるので基本的には触らない
    //*******************************************************************
    /// <summary>
    /// Game_s start.
    /// </summary>
    protected virtual void Game_IStart(){

    }
    #endregion

    //*******************************************************************
    //  SceneChange_登場メソッド
    //  CallObjectのHierarchy_GameManager子オブジェクトの
    //  EffectMovieオブジェクトのメソッド
    //*******************************************************************
    //登場
    public static void Brack_IN(){
        // This static helper plays Brack_IN with no callback object, unlike the instance
        // scene-load methods, which pass this gameObject and a method name to Effect_Play.
        Effect_Manager.Effect_Play(EffectType.Brack_IN, true, true);
    }

    //*******************************************************************
    //  SceneChange_退場メソッド
    //  CallObjectのHierarchy_GameManager子オブジェクトの
    //  EffectMovieオブジェクトのメソッド
    //*******************************************************************
    //退場
    public static void Brack_OUT(){
        // This is the static counterpart for Brack_OUT, and it also names no method to run
        // afterward.
        Effect_Manager.Effect_Play(EffectType.Brack_OUT, true, true);
    }

    //*******************************************************************
    //  GameSoundSetメソッド
    //  シーンごとにサウンドをロードして再生する（BGM）
    //  登録されたAudioSourceは_Destroyで削除
    //*******************************************************************
  	/// <summary>
  	/// Games the sound set.
  	/// </summary>
	/// <param name="TypeName">Type name.</param>
  	protected void GameSoundSet(string TypeName = ""){
        //現在のシーンを再度参照
        string stSceneName = (string.Empty != TypeName) ? TypeName : Application.loadedLevelName;
        //登録されたAudioSourceは削除
        GC.C_AudioManager._Destroy(false);
        //シーン別にサウンドを再生
        switch (stSceneName) {
        // The switch key is TypeName when one is given, otherwise the loaded scene name, so an
        // empty TypeName picks the case for the current scene. A name with no case registers
        // nothing after the destroy step. MainDataAwake is the only case that passes true as the
        // third _SetData argument.
        case "MainDataAwake":
            //SEデータファイル名を正確に入力
            GC.C_AudioManager._SetData("SE_Button", enumSoundType.SE, true, 1);
            GC.C_AudioManager._SetData("SE_WindowPopUp", enumSoundType.SE, true, 1);
            break;
        // The BGM entries pass 0.6f and a trailing true, while the SE entries pass 1 and leave out
        // the last argument.
        case "SceneTop":
            //BGMデータファイル名を正確に入力
            GC.C_AudioManager._SetData("BGM_Top", enumSoundType.BGM, false, 0.6f,true);
            //SEデータファイル名を正確に入力
            GC.C_AudioManager._SetData("SE_GameStart", enumSoundType.SE, false, 1);
            break;
        case "SceneGamePlay":
            //BGMデータファイル名を正確に入力
            GC.C_AudioManager._SetData("BGM_CharaSelect", enumSoundType.BGM, false, 0.6f,true);
            break;
        case "MAIN_GamePlay":
            //SEデータファイル名を正確に入力
            GC.C_AudioManager._SetData("SE_LoveDown", enumSoundType.SE, false, 1);
            GC.C_AudioManager._SetData("SE_LoveDownSuper", enumSoundType.SE, false, 1);
            GC.C_AudioManager._SetData("SE_LoveUp", enumSoundType.SE, false, 1);
            GC.C_AudioManager._SetData("SE_LoveUpSuper", enumSoundType.SE, false, 1);
            break;
        case "SceneLoad":
            //Nothing
            break;
        case "SceneResults":
            //BGMデータファイル名を正確に入力
            GC.C_AudioManager._SetData("BGM_Results", enumSoundType.BGM, false, 0.6f, true);
            break;
        case "SceneGalleryList":
            //BGMデータファイル名を正確に入力
            GC.C_AudioManager._SetData("BGM_GalleryList", enumSoundType.BGM, false, 0.6f, true);
            break;
        case "SceneGallery":
            //BGMデータファイル名を正確に入力
            GC.C_AudioManager._SetData("BGM_GalleryPopUp", enumSoundType.BGM, false, 0.6f,true);
            break;
        }
    }

    //*******************************************************************
    //  SceneLoadSettingメソッド
    //  ロード画面設定(シーン起動につど表示用の画面へ切替)
    //*******************************************************************
    /// <summary>
    /// シーン開始時に読み込み演出を設定.
    /// SceneLoadSetting_NewScene()をStartメソッドで使う
    /// </summary>
    private void SceneLoadSetting_NewScene(){
        //登場演出開始
        switch (EfMaintype) {
        // The private SceneLoad_NewScene is referenced only by this name string, so it runs only
        // through the effect started here. EfMaintype is assigned only in SceneLoadSetting_Next. A
        // value that matches neither case plays no intro effect and names SceneLoad_NewScene to
        // nothing.
        case EffectMainType.TYPE_BRACK:
            Effect_Manager.Effect_Play(EffectType.Brack_IN, true, this.gameObject, "SceneLoad_NewScene", false);
            break;
        case EffectMainType.TYPE_WHITE:
            Effect_Manager.Effect_Play(EffectType.White_IN, true, this.gameObject, "SceneLoad_NewScene", false);
            break;
        }
    }

    /// <summary>
    /// シーンロード起動設定　新規シーン登場
    /// </summary>
    private void SceneLoad_NewScene(){
        // The subclass hook runs before ButtonPushFlag(true), so the flag keeps the value Awake
        // gave it until the hook returns.
        Vi_SceneLoad_NewScene();

        //各種ボタン抑制解除
        BtnActController.ButtonPushFlag(true);
    }

    #region SceneLoadSetting_Next継承メソッド
    /// <summary>
    /// This hook is empty by default and is called from SceneLoad_NewScene.
    /// </summary>
    protected virtual void Vi_SceneLoad_NewScene(){

    }
    #endregion

    /// <summary>
    /// 次のシーンの指定と読み込み演出設定.
    /// 
	/// 表示・非表示演出ファイルの準備が必要です
	/// 表示演出：EffectFile/シーン名_IN.prefab
	/// 非表示演出：EffectFile/シーン名_OUT.prefab
  	/// </summary>
	/// <param name="m_EfMaintype">演出タイプ指定.</param>
 	/// <param name="m_NextLoadSceneName">次のシーン名.</param>
    public void SceneLoadSetting_Next(EffectMainType m_EfMaintype, string m_NextLoadSceneName){
        // Both values are kept on the instance because SceneLoad_NEXT runs later, reached through
        // the name passed to Effect_Play, and it reads NextLoadSceneName at that point.
        NextLoadSceneName = m_NextLoadSceneName;
        EfMaintype = m_EfMaintype;

        //********************************************************
        // 広告バナー非表示（他広告を使う場合はここに記述）
        //********************************************************
        AdsViewSeting.Instance.InitadsView(false);

        //退場演出開始
        switch (m_EfMaintype) {
        // A type that matches neither case plays no outro, so SceneLoad_NEXT is not named to any
        // effect and the stored scene is not loaded from here. The banner has already been hidden
        // by then.
        case EffectMainType.TYPE_BRACK:
            // SceneLoad_NEXT stops iTween animations, calls App_MainManager.ALLDataReset, runs
            // Vi_Init_NextSceneLoad, unloads unused assets and then loads NextLoadSceneName.
            // Because the reset comes before the hook, a subclass sees shared data that has
            // already been cleared.
            Effect_Manager.Effect_Play(EffectType.Brack_OUT, false, this.gameObject, "SceneLoad_NEXT", true);
            break;
        case EffectMainType.TYPE_WHITE:
            Effect_Manager.Effect_Play(EffectType.White_OUT, false, this.gameObject, "SceneLoad_NEXT", true);
            break;
        }
    }

    //ページを移動する
    private void SceneLoad_NEXT(){
        //画面演出停止
        iTween.Stop();

        //************************************************
        // 次のシーンへ移動
        //************************************************
        //----変数初期化--------
        App_MainManager.Instance.ALLDataReset();

        //シーン移動メソッド継承処理
        Vi_Init_NextSceneLoad();

        // リソースのクリア
        Resources.UnloadUnusedAssets();

        //次シーン読み込み
        AppSceneLoad.SceneLoad(NextLoadSceneName);
    }

    #region SceneLoadSetting_Next継承メソッド
    /// <summary>
    /// 初期化メソッド継承
    /// シーン変更・再ロードする前に必要な初期化処理を行う.
    /// </summary>
    protected virtual void Vi_Init_NextSceneLoad(){

    }
    #endregion

    //*******************************************************************
    //  WindowPopUpMenuメソッド
    //  ポップアップ画面の表示処理
    //*******************************************************************
    /// <summary>
    /// 指定タイプのポップアップ画面を開く.
    /// </summary>
    /// <param name="Type">Type.</param>
    protected void WindowPopUpMenuOPEN(string Type){
        //最終起動時に閉じていた場合の例外処理
        if (null == GameObject.FindGameObjectWithTag("EffectPanel")) return;

        //HierarchyのDialogPanel_Grayオブジェクトを参照
        tfPopUpMenuParent = GameObject.FindGameObjectWithTag("EffectPanel").transform;

        //********************************************************
        // 広告バナー表示設定（他広告を使う場合はここに記述）
        //********************************************************
        AdsViewSeting.Instance.AdsView_3 = true;
        // Returning early when no EffectPanel object exists leaves the ad state, sound, button
        // flag and goPopUpMenu untouched. Past that check, all of these change even for a Type
        // that matches none of the cases below.
        AdsViewSeting.Instance.adsView();

        //各種ボタン抑制解除
        BtnActController.ButtonPushFlag(true);

        //ポップアップ音起動
        GC.C_AudioManager._Play("SE_WindowPopUp");

        //PopUpパネルのタイプを取得
        PopUpType = Type;

        //PopUpパネルの設定
        switch (Type){
        // Each case overwrites goPopUpMenu without destroying an earlier window, so only the
        // latest window is tracked for WindowPopUpMenuObjDestroy.
        case "Response":
            // _ObjectInstanceStartRetrun loads the prefab from Resources, parents it under
            // EffectPanel and sets its local scale to one and its local position to zero.
            goPopUpMenu = MyMethod._ObjectInstanceStartRetrun("InstanceObj/Window_Response", tfPopUpMenuParent);
            break;

  		case "GalleryPop":
  			goPopUpMenu = MyMethod._ObjectInstanceStartRetrun("InstanceObj/Window_GalleryPop", tfPopUpMenuParent);
  			break;

        case "AdsVideoPopUp":
            goPopUpMenu = MyMethod._ObjectInstanceStartRetrun("InstanceObj/Window_AdsVideoPopUp", tfPopUpMenuParent);
            break;

        // GallaryInfo_TextSet must follow the instantiation, because it reads the
        // Window_GallaryInfo component of the new goPopUpMenu. The message number comes from
        // App_MainManager._CharacterNo.
        case "GallaryInfo":
            goPopUpMenu = MyMethod._ObjectInstanceStartRetrun("InstanceObj/Window_GallaryInfo", tfPopUpMenuParent);
            GallaryInfo_TextSet(App_MainManager.Instance._CharacterNo);
            break;

        // GallaryInfo_PopUpCLOSE opens this case after closing a notice when
        // GalleryData_SpecialGalleryCheck returns true. That check saves the unlock before
        // returning, so the special notice follows a character notice only once per stored state.
        // This case uses the same prefab as GallaryInfo, with message number 4.
        case "GallaryInfo_Special":
            goPopUpMenu = MyMethod._ObjectInstanceStartRetrun("InstanceObj/Window_GallaryInfo", tfPopUpMenuParent);
            GallaryInfo_TextSet(4);
            break;
        }
	}

    //*******************************************************************
    //  WindowPopUpMenuメソッド
    //  ポップアップ画面を閉じる処理
    //*******************************************************************
    /// <summary>
    /// Windows the pop up menu.
    /// </summary>
    private void WindowPopUpMenuCLOSE(string Type){
        //********************************************************
        // 広告バナー表示設定（他広告を使う場合はここに記述）
        //********************************************************
        AdsViewSeting.Instance.AdsView_3 = false;
        // The ad flag is cleared before the window is destroyed. The subclass hook runs last and
        // receives the Type passed to this method, not the stored PopUpType.
        AdsViewSeting.Instance.adsView();

        WindowPopUpMenuObjDestroy();

        //各種ボタン抑制解除
        BtnActController.ButtonPushFlag(true);

        GameManager_WindowPopUpMenuCLOSE(Type);
    }

    /// <summary>
    /// WindowPopUpが閉じる時に実行したい時に継承メソッドで指定
    /// </summary>
    /// <param name="m_PopUpType">M_ pop up type.</param>
    protected virtual void GameManager_WindowPopUpMenuCLOSE(string m_PopUpType){

    }

    //*******************************************************************
    //  WindowPopUpBtnメソッド
    //  ポップアップ画面の閉じるボタン
    //*******************************************************************
    /// <summary>
    /// Windows the pop up menu object destroy.
    /// </summary>
    private void WindowPopUpMenuObjDestroy(){
        // Clearing the field after Destroy makes a second call do nothing, and assets are unloaded
        // only when a window was actually destroyed. Unity's null comparison also treats an
        // already destroyed object as null here.
        if(null != goPopUpMenu){
            GameObject.Destroy(goPopUpMenu);
            goPopUpMenu = null;

            // リソースのクリア
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// ギャラリー開放通知を閉じる
    /// </summary>
    private void GallaryInfo_PopUpCLOSE(){
        //ポップアップパネル閉じる
        WindowPopUpMenuObjDestroy();

        //各種ボタン抑制解除
        BtnActController.ButtonPushFlag(true);

        //特殊エンディングが開放されているかチェック・解放処理
        if (GalleryData_SpecialGalleryCheck())
            WindowPopUpMenuOPEN("GallaryInfo_Special");

    }

    /// <summary>
    /// Gallaries the info_ text set.
    /// </summary>
    /// <param name="m_No">M_No.</param>
    private void GallaryInfo_TextSet(int m_No){
        // Numbers other than 1 through 4 leave the text empty, and that empty string is still
        // passed to SetTextData on the current goPopUpMenu.
        string TextLogInfo = string.Empty;
        switch (m_No){
        case 1:
            TextLogInfo = @"夢塚 狂夜のコンプエンディングが解放されました。";
            break;

        case 2:
            TextLogInfo = @"星崎 流依のコンプエンディングを解放されました。";
            break;

        case 3:
            TextLogInfo = @"九条 左之助のコンプエンディングが解放されました。";
            break;

        case 4:
            TextLogInfo = @"スペシャルエンディングが解放されました。";
            break;
        }
        //ギャラリアイテム解放のテキストを指定
        goPopUpMenu.GetComponent<Window_GallaryInfo>().SetTextData(TextLogInfo);
    }

    #region ギャラリメソッド群
    /// <summary>
    /// Gallery the data_ load to set.
    /// ギャラリー情報を取得
    /// </summary>
    public void GalleryData_LoadtoSet(){
        //ギャラリ情報取得
        App_MainManager.Instance._GalleryCharaData[0] = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara01");
        // Slots 0 to 2 hold the three character strings and slot 3 holds the special string. The
        // check methods read these cached copies and call this method again after each save, so
        // the cache matches the stored data.
        App_MainManager.Instance._GalleryCharaData[1] = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara02");
        App_MainManager.Instance._GalleryCharaData[2] = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara03");
        App_MainManager.Instance._GalleryCharaData[3] = App_DataManager.Instance._ReturnGameData_string("Gallery_Special");
    }

    /// <summary>
    /// Gallery the data_ special gallery check.
    /// スペシャルギャラリー開放チェック・保存処理
    /// </summary>
    /// <returns><c>true</c>, if data_ special gallery check was gallery the, <c>false</c> otherwise.</returns>
    public bool GalleryData_SpecialGalleryCheck(){
        //既開放済みの場合は処理しない
        string CheckData = App_MainManager.Instance._GalleryCharaData[3];
        // Index 0 of the special string is its unlock flag. Any character other than '0' ends the
        // check here, so once the save below has run, later calls return false at this line.
        if ('0' != CheckData[0]) return false;  //解放済みはここで処理終了

        //各キャラフラグを取得
        CheckData = App_MainManager.Instance._GalleryCharaData[0] + 
            App_MainManager.Instance._GalleryCharaData[1] + 
            App_MainManager.Instance._GalleryCharaData[2];

        // The three character strings are joined and scanned as one, so a single '0' anywhere
        // blocks the unlock. For example, "11111" + "11011" + "11111" returns false at combined
        // index 7.
        for (int i = 0; i < CheckData.Length; i++) {
            if ('0' == CheckData[i]) return false;
        }

        //該当キャラの情報を新規ファイルに保存
        string LoadKeyType = "Gallery_Special";

        //最終起動データを保存
        App_MainManager.Instance._NewEndingView = true;
        // _NewEndingView is set, then '1' is written at index 0 of Gallery_Special. Reloading the
        // cache right after makes slot 3 start with '1'.
        App_DataManager.Instance._SAVEdate(LoadKeyType, 0, '1');

        //ギャラリ再取得
        GalleryData_LoadtoSet();

        return true;
    }

    /// <summary>
    /// Gallery the data_ open check.
    /// ギャラリー開放チェック・保存処理
    /// </summary>
    /// <param name="DataNo">Data no.</param>
    public bool GalleryData_OpenCheck(int DataNo){
        //配列番号より該当キャラのギャラリー情報を取得
        string CheckData = App_MainManager.Instance._GalleryCharaData[DataNo];
        // Index 4 is a character string's unlock flag, and the loop checks indices 0 to Length-2.
        // For a five-character string that is 0 to 3, which stops short of the flag. For example,
        // "11110" passes and is saved, while "10110" returns false at index 1.
        int DataLen = App_MainManager.Instance._GalleryCharaData[DataNo].Length - 1;

        //既開放済みの場合は処理しない
        if ('0' != CheckData[4]) return false;  //解放済みはここで処理終了

        //ギャラリー情報にひとつでも0があるなら処理を返す
        for(int i = 0; i < DataLen; i++){
            if ('0' == CheckData[i]) return false;
        }

        //該当キャラの情報を新規ファイルに保存
        string LoadKeyType = "Gallery_Chara" + (DataNo + 1).ToString("00");

        //最終起動データを保存
        App_MainManager.Instance._NewEndingView = true;
        // The key is Gallery_Chara followed by DataNo+1 padded to two digits, so DataNo 0 saves
        // under Gallery_Chara01, the key that GalleryData_LoadtoSet reads into slot 0.
        App_DataManager.Instance._SAVEdate(LoadKeyType, 4, '1');

        //ギャラリ再取得
        GalleryData_LoadtoSet();

        return true;

    }
    #endregion

    /// <summary>
    /// キャラクター表情共通設定.
    /// </summary>
    /// <param name="enType">シーン名</param>
    /// <param name="m_CharaNo">キャラNo.</param>
    /// <param name="SelectType">画面型Type番号.</param>
    public void CharaFaceChange(enumSceneType enType, int m_CharaNo, int SelectType){
        // Both names start empty, and each scene type fills only some of them. GamePlay sets only
        // faces, AnimationChange sets only animations, and CharaSelect with SelectType 3 sets a
        // face but no animation. An empty name skips its call at the end, so unlisted combinations
        // change nothing.
        string FaceSetTypeName = string.Empty;
        string AnimationSetTypeName = string.Empty;

        //シーン名で処理分け
        switch (enType){
        //TOPの時
        case enumSceneType.Top:
            if (1 == m_CharaNo){
                AnimationSetTypeName = "Chara1@Nolmal_1";
                if (1 == SelectType)
                    FaceSetTypeName = "12100";
                else if (2 == SelectType)
                    FaceSetTypeName = "13110";
            }
            else if(2 == m_CharaNo){
                // For example, Top with m_CharaNo 2 and SelectType 2 gives the animation
                // Chara2@Nolmal_1 and the face 32110. SelectType 3 here changes only the
                // animation.
                AnimationSetTypeName = "Chara2@Nolmal_1";
                if (1 == SelectType)
                    FaceSetTypeName = "12100";
                else if (2 == SelectType)
                    FaceSetTypeName = "32110";
            }
            else if (3 == m_CharaNo){
                AnimationSetTypeName = "Chara3@Nolmal_1";
                if (1 == SelectType)
                    FaceSetTypeName = "12100";
                else if (2 == SelectType)
                    FaceSetTypeName = "21210";
            }
            break;

        //選択画面の時
        case enumSceneType.CharaSelect:
            if (1 == m_CharaNo){
                //ラブアタック選択
                if (1 == SelectType){
                    AnimationSetTypeName = "Chara1@Nolmal_1";
                    FaceSetTypeName = "12100";
                }
                //暴力皇選択
                else if (2 == SelectType){
                    AnimationSetTypeName = "Chara1@Nolmal_2";
                    FaceSetTypeName = "23100";
                }
                //左之助選択
                else if (3 == SelectType){
                    FaceSetTypeName = "13100";
                }
            }
            else if(2 == m_CharaNo){
                //暴君選択
                if (1 == SelectType){
                    AnimationSetTypeName = "Chara2@Nolmal_1";
                    FaceSetTypeName = "12100";
                }
                //絶対選択
                else if (2 == SelectType){
                    AnimationSetTypeName = "Chara2@Nolmal_2";
                    FaceSetTypeName = "11100";
                }
                //狂夜選択
                else if (3 == SelectType){
                    FaceSetTypeName = "12100";
                }
            }
            else if (3 == m_CharaNo){
                //左之助選択
                if (1 == SelectType){
                    AnimationSetTypeName = "Chara3@Nolmal_1";
                    FaceSetTypeName = "12200";
                }
                //剛毅選択
                else if (2 == SelectType){
                    AnimationSetTypeName = "Chara3@Nolmal_2";
                    FaceSetTypeName = "11100";
                }
                //流依選択
                else if (3 == SelectType){
                    FaceSetTypeName = "12100";
                }
            }
            break;

        //ゲームプレイ画面
        case enumSceneType.GamePlay:
            if (1 == m_CharaNo){
                //左之助選択の時・ゴーファイト
                if (1 == SelectType)
                    FaceSetTypeName = "12200";
                //左之助選択の特殊アニメ時
                else if (2 == SelectType)
                    FaceSetTypeName = "14200";
                //狂夜の男役選択時
                else if (3 == SelectType)
                    FaceSetTypeName = "21300";
                //流依の暴力団選択時（対象なし：セット用のパイプ椅子）
                else if (4 == SelectType)
                    FaceSetTypeName = "13310";
                //剛毅選択時
                else if (5 == SelectType)
                    FaceSetTypeName = "11100";
            }
            else if (2 == m_CharaNo){
                //暴君選択時
                if (1 == SelectType)
                    FaceSetTypeName = "15200";
                //暴君選択時2（両敗北）
                else if (2 == SelectType)
                    FaceSetTypeName = "24100";
                //流依選択時（対象画像なし：セット用のティッシュ）
                else if (3 == SelectType)
                    FaceSetTypeName = "14100";
                //左之助選択時（対象画像なし：セット用の怪しい薬）
                else if (4 == SelectType)
                    FaceSetTypeName = "32210";
                //剛毅選択時
                else if (5 == SelectType)
                    FaceSetTypeName = "11100";
            }
            else if (3 == m_CharaNo){
                //剛毅・左之助選択時（ラブアタックの場合のみ）
                if (1 == SelectType)
                    FaceSetTypeName = "11300";
                //剛毅選択時
                else if (2 == SelectType)
                    FaceSetTypeName = "13300";
                //左之助選択時
                else if (3 == SelectType)
                    FaceSetTypeName = "12200";
                //狂夜選択時（流依専門に絡む）
                else if (4 == SelectType)
                    FaceSetTypeName = "21210";
                //流依選択時（キャラ剛毅時のみ）
                else if (5 == SelectType)
                    FaceSetTypeName = "12100";
            }
            break;

        //結果画面時
        case enumSceneType.Result:
            // In Result the animation name is set before SelectType is checked, so any SelectType
            // plays Chara1@Nolmal_1 even when no face matches.
            if (1 == m_CharaNo){
                AnimationSetTypeName = "Chara1@Nolmal_1";
                //左之助勝利通常時
                if (1 == SelectType)
                    FaceSetTypeName = "12200";
                //左之助敗北型アニメ時
                else if (2 == SelectType)
                    FaceSetTypeName = "13300";
                //狂夜勝利時
                else if (3 == SelectType)
                    FaceSetTypeName = "21300";
                //左之助事件対処時
                else if (4 == SelectType)
                    FaceSetTypeName = "12210";
            }
            else if (2 == m_CharaNo){
                AnimationSetTypeName = "Chara2@Nolmal_1";
                //狂夜勝利時
                if (1 == SelectType)
                    FaceSetTypeName = "15200";
                //左之助勝利時
                else if (2 == SelectType)
                    FaceSetTypeName = "22200";
                //流依勝利時
                else if (3 == SelectType)
                    FaceSetTypeName = "11100";
                //左之助事件対処時
                else if (4 == SelectType)
                    FaceSetTypeName = "23110";
            }
            else if (3 == m_CharaNo){
                AnimationSetTypeName = "Chara3@Nolmal_1";
                //剛毅勝利時
                if (1 == SelectType)
                    FaceSetTypeName = "13300";
                //左之助勝利時
                else if (2 == SelectType)
                    FaceSetTypeName = "12300";
                //流依勝利時
                else if (3 == SelectType)
                    FaceSetTypeName = "12200";
                //左之助事件対処時
                else if (4 == SelectType)
                    FaceSetTypeName = "21110";
            }
            break;
        
        //アニメーション再生型場面
        case enumSceneType.AnimationChange:
            if (1 == m_CharaNo){
                //左之助選択の時
                if (1 == SelectType)
                    AnimationSetTypeName = "Chara1@Nolmal_1";
                    //左之助選択の特殊アニメ時
                else if (2 == SelectType)
                    AnimationSetTypeName = "Chara1@Nolmal_2";
            }
            else if (2 == m_CharaNo){
                //暴君選択の時
                if (1 == SelectType)
                    AnimationSetTypeName = "Chara2@Nolmal_1";
                    //暴君選択の時
                else if (2 == SelectType)
                    AnimationSetTypeName = "Chara2@Nolmal_2";
            }
            else if (3 == m_CharaNo){
                //剛毅選択の時
                if (1 == SelectType)
                    AnimationSetTypeName = "Chara3@Nolmal_1";
                    //剛毅選択の時
                else if (2 == SelectType)
                    AnimationSetTypeName = "Chara3@Nolmal_2";
            }
            break;
        }
      
        //表情設定
        if (string.Empty != FaceSetTypeName){
            // m_CharaNo counts from 1, so values 1 to 3 index C_AnimationChara entries 0 to 2.
            // Other values match no branch, leave both names empty and never reach this index. The
            // face change is applied before the animation change.
            App_MainManager.Instance.C_AnimationChara[m_CharaNo - 1].FaceChange(FaceSetTypeName);
        }
      
        //アニメーション再生
        if (string.Empty != AnimationSetTypeName){
            App_MainManager.Instance.C_AnimationChara[m_CharaNo - 1].ChangeAnimation(AnimationSetTypeName);
        }
    }

    /// <summary>
    /// 使用シーン種類.
    /// </summary>
    public enum enumSceneType{
        /// <summary>
        /// These values pick the branch in CharaFaceChange. Because the enum is nested, code
        /// outside the class writes GameManager.enumSceneType.
        /// </summary>
        Top,
        CharaSelect,
        GamePlay,
        Result,
        AnimationChange
    }
}
