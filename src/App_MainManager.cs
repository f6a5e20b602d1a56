/*
 * Keeps one App_MainManager alive across scene loads and holds session state: three character
 * slots, a gallery/character number, a loaded CSV table and scene flags. CharaInstance spawns
 * character prefabs into those slots from a placement table keyed by UsePoints.
 * CharaAnimationEvent then animates or clears the slots by _CharacterNo. CSVLoad fills
 * Text_LoadCSV and, for the question tables, sets _CharacterNo, so it must run before
 * CharaAnimationEvent or CSVTagSearch read them. GalleryNewHart reads the gallery save strings
 * from App_DataManager.
 */
using UnityEngine;

/// <summary>
/// App main manager.
/// </summary>
public class App_MainManager : MonoBehaviour {
	
	[System.Serializable]
	public class ClassAnimationChara
	{
		public GameObject goChara;
		
		public tk2d_SpriteManager Spm;
		private Animation_Even AmEv;
		public Animation Am;

		/// <summary>
		/// Looks up the sprite manager on goChara the first time it is read and caches it; stays
		/// null while goChara is null.
		/// </summary>
		public tk2d_SpriteManager c_Spm {
			get {
				if( null == Spm && null != goChara){
					Spm = goChara.GetComponent<tk2d_SpriteManager>();
				}
				return Spm;
			}
			set {
				Spm = value;
			}
		}
		
		public void FaceChange(string StFace)
		{
			if (goChara != null)
			{
				// The event component is found once and reused until DataClear clears the cache;
				// nothing happens while no character object exists.
				if (null == AmEv)
				{
					AmEv = goChara.GetComponent<Animation_Even>();
				}
				AmEv.Event_FaceChange(StFace);
			}
		}
		/// <summary>
		/// アニメーションを変更する関数。
		/// </summary>
		/// <param name="AmName">Am name.</param>
		public void ChangeAnimation(string AmName){
			if (null == Am && null != goChara)
			{
				Am = goChara.GetComponent<Animation>();
			}
			// Skips the restart when the clip is already playing, so repeated calls with the same
			// name do not reset it to its first frame.
			if(!Am.IsPlaying(AmName)){
				Am.Stop();
				Am.Play(AmName);
			}
		}
		/// <summary>
		/// データを削除する関数。
		/// </summary>
		public void DataClear(){
			if (goChara != null)
			{
				Object.Destroy(goChara);
			}
			// Clearing every cached component ensures the next lookups run against a newly spawned
			// goChara and not the destroyed one.
			goChara = null;
			Spm = null;
			Am = null;
			AmEv = null;
		}
	}
	[System.Serializable]
	public class ClassCharaInstanceData
	{
		public string UsePoints;
		public Vector3 ParentObjScale;
		public Vector3 Chara1_Pos;
		public Vector3 Chara2_Pos;
		public Vector3 Chara3_Pos;
	}
	

	public ClassAnimationChara[] C_AnimationChara = new ClassAnimationChara[3];
	
	public ClassCharaInstanceData[] C_CharaInstanceData = new ClassCharaInstanceData[1];
	
	//初期化
	private static App_MainManager myInstance;
	
	public static App_MainManager Instance {
		get {
			//インスタンスがない場合
			if( myInstance == null ) {
				//Hierarchy から検索
				myInstance = FindObjectOfType(typeof(App_MainManager)) as App_MainManager;
			}
			
			return myInstance;
		}
	}
	[HideInInspector]public int _CharacterNo { get; set; }					//キャラ番号（ギャラリーしか使用していない）

	// ギャラリーのキャラ情報が入ったもの。
	[HideInInspector]public string[] _GalleryCharaData = new string[4];
	
	/// <summary>
	/// ギャラリー番号（ギャラリーしか使用していない）
	/// </summary>
	/// <value>The gallery no.</value>
	[HideInInspector]public int _GalleryNo{
		get;
		set;
	} 

	/// <summary>
	/// キャラクターゲージの進行度。
	/// ギャラには使用しないようにしている
	/// </summary>
	/// <value>The love gage percentage.</value>
	[HideInInspector]public float _LoveGagePercentage{
		get;
		set;
	} 
	
	/// <summary>
	/// 新規エンディングを閲覧したか。
	/// </summary>
	/// <value>The new ending view.</value>
	[HideInInspector]public bool _NewEndingView{
		get;
		set;
	}
	

	public bool _SceneMoveFlg{
		get;
		set;
	}

	/// <summary>
	/// キャラクター起動
	/// </summary>
	/// <param name="CharaNo">Chara no.</param>
	/// <param name="UsePoints">Use points.</param>
	public void CharaInstance(string UsePoints,int CharaNo = 0){
		// Every entry whose UsePoints matches spawns characters. CharaNo 0 fills all three slots;
		// 1 to 3 fills only that slot, e.g. CharaNo 2 puts "Chara2_Nolmal_0" in slot 1 at
		// Chara2_Pos. The parent scale is then set from that entry.
		foreach(ClassCharaInstanceData data in C_CharaInstanceData)
		{
			if(UsePoints == data.UsePoints){
				Transform TrsTemp = Animation_Manager.Instance.ReturnTransform();
				if(0 == CharaNo || 1 == CharaNo){
					C_AnimationChara[0].goChara = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Chara/Chara1_Nolmal_0", TrsTemp , Vector3.one , data.Chara1_Pos);
				}
				if(0 == CharaNo || 2 == CharaNo){
					C_AnimationChara[1].goChara = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Chara/Chara2_Nolmal_0", TrsTemp , Vector3.one , data.Chara2_Pos);
				}
				if(0 == CharaNo || 3 == CharaNo){
					C_AnimationChara[2].goChara = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Chara/Chara3_Nolmal_0", TrsTemp , Vector3.one , data.Chara3_Pos);
				}
				Animation_Manager.Instance.changelocalScaleScale(data.ParentObjScale);
				TrsTemp = null;
			}
		}

	}

	/// <summary>
	/// キャラのアニメーションイベント。
	/// </summary>
	/// <param name="e_AmEv">E am ev.</param>
	public void CharaAnimationEvent(enumAmEv e_AmEv){
		switch(e_AmEv){
		    //キャラアニメーションをズームまでする
			case enumAmEv.CharaSelectZoom_Start:
			// _CharacterNo must be 1 to 3 here; for 2 the clip is "Chara2@SelectZoom" on slot 1,
			// and the other two slots are destroyed.
			C_AnimationChara[_CharacterNo - 1].ChangeAnimation("Chara" + (_CharacterNo).ToString() + "@SelectZoom");	//キャラを
			for(int i = 0; i < C_AnimationChara.Length; i++)
			{
				if(i != _CharacterNo - 1){
					C_AnimationChara[i].DataClear();
				}
			}
			break;
			//キャラアニメーズームを終え、Nolmal_1を起動。
		case enumAmEv.CharaSelectZoom_End:
			// Releases the assets of the characters destroyed at zoom start, switches to the idle
			// clip, finishes any running text animation and then advances the message box with a
			// tap.
			Resources.UnloadUnusedAssets();	//キャラを変更した場合に、メモリを解放
			C_AnimationChara[_CharacterNo - 1].ChangeAnimation("Chara" + (_CharacterNo).ToString() + "@Nolmal_1");	//キャラを
			BtnActController.ButtonPushFlag(true);
			if(MessageBox.Instance.TextAnimeFlg){
				MessageBox.Instance.ViewTextAnimation_End();
			}
			MessageBox.Instance.Event_Tap();
			MessageBox.Instance.TapButtonView(true);
			break;
		}
	}

	/// <summary>
	/// Data reset.
	/// </summary>
	private void CharaAnimationALLDataClear(){
		for(int i = 0; i < C_AnimationChara.Length; i++)
		{
			C_AnimationChara[i].DataClear();
		}
	}

	/// <summary>
	/// Alls the data reset.
	/// </summary>
	public void ALLDataReset(){
		CharaAnimationALLDataClear();
	}
	/// <summary>
	/// Sceneの中の動画ロック関数
	/// </summary>
	public void Lock_AdsVideo(){
		// Only the gameplay scene reacts; in any other scene the call does nothing.
		switch( Application.loadedLevelName ){
		case "SceneGamePlay":
			BtnActController.ButtonPushFlag(true);
			GC.C_AudioManager._Play ("SE_WindowPopUp");
			GamePlayMain.Instance.goPopUpMenu.GetComponent<AdsVideoPopUp>().VideoPopUp(false,true);
			break;
		}
	}

	//Awake関数の実際の初期化処理
	public void Awake(){
		// The first instance survives scene loads; any later copy destroys its own object so only
		// one manager remains.
		if( myInstance == null ) {
			myInstance = this;
			DontDestroyOnLoad (gameObject);	//シーン遷移しても消えない様にしている。
			BtnActController.ButtonPushFlag(true);	//起動時は入力不可に。
		}else{
			Destroy(gameObject);	//重複する場合はコピーしないようにする
			Debug.Log("☨☨☨☨AppMainManager:Destroy☨☨☨☨");
		}
	}

	private bool AppMainMagInitStartFlg = false;

	// Use this for initialization
	public void Start () {
		if(!AppMainMagInitStartFlg){
			AppMainMagInitStartFlg = true;
		}

	}
	
	/// <summary>
	/// Instances the guidance.
	/// </summary>
	/// <param name="GuidanceType">Guidance type.</param>
	void InstanceGuidance(int GuidanceType){
		// GuidanceType is not read; the call only sets the button flag.
		BtnActController.AppButtonFlg = false;
	}
	
	///CSVのロード。
	/// <summary>
	/// Gets or sets the text_ load CS.
	/// </summary>
	/// <value>The text_ load CS.</value>
	[HideInInspector]public string [,] Text_LoadCSV;
	
	/// <summary>
	/// CSVLoadのテクストアセットの配列。
	/// </summary>
	/// <value>The C SV_Question.</value>
	[SerializeField]private TextAsset CSV_Question1;
	[SerializeField]private TextAsset CSV_Question2;
	[SerializeField]private TextAsset CSV_Question3;
	[SerializeField]private TextAsset CSV_Result;

	/// <summary>
	/// CSV1行目=タグの場所情報。
	/// Text_LoadCSVとr_SelectCSVを別にしたのは、r_SelectCSVを別にして、Text_LoadCSVに入れることができる様にするため。
	/// </summary>
	/// <param name="r_SelectCSV">R select CS.</param>
	public void CSVLoad(int r_SelectCSV){
		//一時的に入れる配列を初期化しておく
		Text_LoadCSV = null;

		//どのCSVか判断する。
		switch(r_SelectCSV){
		// Cases 1 to 3 also set the character number, case 4 leaves it unchanged, and any other
		// value leaves Text_LoadCSV null.
		case 1:
			_CharacterNo = 1;
			Text_LoadCSV = MyLibrary_CSVLoad.MyCSVLoad.CSVLoad(CSV_Question1,false);
			break;
		case 2:
			_CharacterNo = 2;
			Text_LoadCSV = MyLibrary_CSVLoad.MyCSVLoad.CSVLoad(CSV_Question2,false);
			break;
		case 3:
			_CharacterNo = 3;
			Text_LoadCSV = MyLibrary_CSVLoad.MyCSVLoad.CSVLoad(CSV_Question3,false);
			break;
		case 4:
			Text_LoadCSV = MyLibrary_CSVLoad.MyCSVLoad.CSVLoad(CSV_Result,false);
			break;
		default:
			Debug.Log(">>>>>CSVLoad: No r_SelectCSV");
			break;
		}
	}

	/// <summary>
	/// Galleries the new hart.
	/// </summary>
	/// <returns><c>true</c>, if new hart was galleryed, <c>false</c> otherwise.</returns>
	public bool GalleryNewHart(){
		// A missing key returns an empty string, so its loop is skipped.
		string stTemp0 = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara01");
		string stTemp1 = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara02");
		string stTemp2 = App_DataManager.Instance._ReturnGameData_string("Gallery_Chara03");
		
		// Returns true at the first '1' in any of the three strings, e.g. "000100000" gives true;
		// only all-other characters give false.
		for(int i = 0 ; i < stTemp0.Length ; i++){
			if('1' == stTemp0[i]){
				return true;
			}
		}
		for(int i = 0 ; i < stTemp1.Length ; i++){
			if('1' == stTemp1[i]){
				return true;
			}
		}
		for(int i = 0 ; i < stTemp2.Length ; i++){
			if('1' == stTemp2[i]){
				return true;
			}
		}		
		return false;
	}
	
	/// <summary>
	/// Tags the search.
	/// </summary>
	/// <returns>タグのある行数を返す。Hitしなかった場合は-1を返す。</returns>
	/// <param name="r_SearchRetu">R search retu.</param>
	/// <param name="r_SearchTag">R search tag.</param>
	public int CSVTagSearch(int r_SearchRetu,string r_SearchTag)
	{
		// Scans rows top to bottom in column r_SearchRetu and returns the first row whose cell
		// equals the tag, or -1 when none does; Text_LoadCSV must be loaded first.
		int r_SearcheRess = -1;	//イニット
		//タグが見つかるところまで探索する
		for( int i = 0 ; i < Text_LoadCSV.GetLength(0) ; i++ )
		{
			//指定列のタグがHitしたら-1でイニットしたのをルータに変えて返す
			if( r_SearchTag == Text_LoadCSV[i,r_SearchRetu] ){
				r_SearcheRess = i;
				break;
			}
		}
		
		return r_SearcheRess;
	}

}
