using UnityEngine;
using System.Text;

/// <summary>
/// Stores each save slot under its own PlayerPrefs key as a string of characters, optionally split
/// into ','-separated parts.
/// </summary>
public class App_DataManager : MonoBehaviour {
	[System.Serializable]
	public class ClassGameData
	{
		public string 	PrsDataName;	//PlayerPrefsに保存する変数名。
		public int		PrsMaxArray;	//PlayerPrefsに保存する変数の配列数。
		[SerializeField]string PrsDataInit = "000000000";
		[SerializeField]string PrsDataMAX = "111111111";
		
		[HideInInspector]public string[] PrsArrayData;		//配列で分割して置くデータ格納
		[HideInInspector]public string PrsData;				//復元データ
		
		public void InitArray () {
			for(int i = 0 ; i < PrsMaxArray;i++){
				// Building the array again on each pass leaves the same empty array of length
				// PrsMaxArray.
				PrsArrayData = new string[PrsMaxArray];
			}
		}
		public void InitData () {
			PrsData = PrsDataInit;
			for(int i = 0 ; i < PrsMaxArray;i++){
				PrsArrayData[i] = PrsDataInit;
			}
		}
		
		public void MaxData () {
			PrsData = PrsDataMAX;
			for(int i = 0 ; i < PrsMaxArray;i++){
				PrsArrayData[i] = PrsDataMAX;
			}
		}
		
	}
	private const char Separator = ',';
	private int MAX_PrsDATA;
	[SerializeField]public ClassGameData[] C_GameData = new ClassGameData[2];

	//初期化
	private static App_DataManager myInstance;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static App_DataManager Instance {
		get {
			//インスタンスがない場合
			if( myInstance == null ) {
				//Hierarchy から検索
				myInstance = FindObjectOfType(typeof(App_DataManager)) as App_DataManager;
			}
			
			return myInstance;
		}
	}
	// Use this for initialization
	void Awake(){
		// Only the first instance loads the data; later copies are left without initialized
		// arrays.
		if(null == myInstance){
			myInstance = this;
			Awake_Date();
		}
	}
	/// <summary>
	/// Awake_s the date.
	/// </summary>
	void Awake_Date(){
		MAX_PrsDATA = C_GameData.Length;
		
		//初期化
		for(int i=0;i<MAX_PrsDATA;i++){
			C_GameData[i].InitArray();
		}
		for(int i=0;i<MAX_PrsDATA;i++){
			// A missing key is seeded with the init string, so the load that follows always finds
			// a value.
			if(!PlayerPrefs.HasKey(C_GameData[i].PrsDataName)){
				C_GameData[i].InitData();
				SetPrsDate(i);
			}
		}
		_LOADdate();
	}

	/// <summary>
	/// PrsArrayDataをPrsDataで加工。
	/// </summary>
	/// <param name="mIndex">M index.</param>
	void ChangePrsArrayData(int mIndex){
		//配列でセーブデータを１データか0データの場合
		if(2 > C_GameData[mIndex].PrsMaxArray){return;}
		
		// This runs only with two or more parts; with fewer parts, PrsArrayData keeps whatever it
		// had.
		C_GameData[mIndex].PrsArrayData = C_GameData[mIndex].PrsData.Split(Separator);
	}
	/// <summary>
	///PrsDataを連結（分割されているデータを統合）
	/// </summary>
	/// <param name="mIndex">M index.</param>
	void ConsolidatedPrsArrayData(int mIndex){
		if( 2 > C_GameData[mIndex].PrsMaxArray){return;}
		// Joins the parts with ','; for example, three parts "a","b","c" become "a,b,c".
		// PrsArrayData needs PrsMaxArray entries.
		int LengthArrayMax = C_GameData[mIndex].PrsMaxArray - 1;
		System.Text.StringBuilder str = new System.Text.StringBuilder ();
		for (int i = 0; i < LengthArrayMax; i++) {
			str.Append (C_GameData[mIndex].PrsArrayData [i]);
			str.Append (Separator);
		}
		str.Append (C_GameData[mIndex].PrsArrayData[LengthArrayMax]);
		C_GameData[mIndex].PrsData = str.ToString ();
		str = null;
	}

	/// <summary>
	/// PrefsのデータをLoad。
	/// </summary>
	void _LOADdate(string prsName = ""){
		//全部が指定でない場合
		if( string.Empty == prsName ){
			for(int i = 0 ; i < MAX_PrsDATA ; i++ ){
				C_GameData[i].PrsData = PlayerPrefs.GetString(C_GameData[i].PrsDataName);
				ChangePrsArrayData(i);
			}
		}else{
			// An unknown name gives -1 and would index outside the array.
			int i = Get_PrsDataNameIndex(prsName);
			C_GameData[i].PrsData = PlayerPrefs.GetString(prsName);
			ChangePrsArrayData(i);
		}
	}
	/// <summary>
	// 任意のプリファレンスを任意の位置にを、SAVE。
	/// </summary>
	/// <param name="prsName">Prs name.</param>
	/// <param name="Index">Index.</param>
	/// <param name="Data">Data.</param>
	public void _SAVEdate(string prsName,int Index,char Data = '1'){
		for(int i = 0 ; i < MAX_PrsDATA ; i++ ){
			if(prsName == C_GameData[i].PrsDataName){
				string stTemp = C_GameData[i].PrsData;
				// Replaces exactly one character; for example, "000000000" with index 2 becomes
				// "001000000". Index must be within the length.
				C_GameData[i].PrsData = stTemp.Substring (0, Index) + Data + stTemp.Substring (Index + 1);
				// SetPrsDate joins PrsArrayData again, so the parts take the new PrsData first.
				ChangePrsArrayData(i);
				SetPrsDate(i);
				return;
			}
		}
		Debug.Log("Don't_SAVE-DATA");
	}
	
	/// <summary>
	/// 任意のプリファレンスを任意の配列を、SAVE。
	/// </summary>
	/// <param name="prsName">Prs name.</param>
	/// <param name="stData">St data.</param>
	public void _SAVEArraydate(string prsName , string[] stData){
		int i = Get_PrsDataNameIndex(prsName);
		// The given array replaces the stored one, and SetPrsDate joins it into PrsData before
		// saving.
		C_GameData[i].PrsArrayData = stData;
		SetPrsDate(i);
	}

	//プリファレンスをセット。
	/// <summary>
	/// Sets the prs date.
	/// </summary>
	/// <param name="mIndex">M index.</param>
	void SetPrsDate(int mIndex){
		string stPrsDataName = string.Empty;
		string stPrsData = string.Empty;
		// Joining and then splitting again keeps PrsData and PrsArrayData in the same form before
		// the write.
		ConsolidatedPrsArrayData(mIndex);
		ChangePrsArrayData(mIndex);
		stPrsDataName = C_GameData[mIndex].PrsDataName;
		stPrsData = C_GameData[mIndex].PrsData;
		PlayerPrefs.SetString(stPrsDataName, stPrsData);
		// Saved to disk straight away so progress survives if the app closes.
		PlayerPrefs.Save();
	}

	 
	/// <summary>
	/// Returns the game data_string.
	/// </summary>
	/// <returns>The game data_string.</returns>
	/// <param name="prsName">Prs name.</param>
	public string _ReturnGameData_string(string prsName){
		int i = Get_PrsDataNameIndex(prsName);
		if(-1 != i){
			return C_GameData[i].PrsData;
		}else{
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the game data_ arraystring.
	/// </summary>
	/// <returns>The game data_ arraystring.</returns>
	/// <param name="prsName">Prs name.</param>
	public string[] _ReturnGameData_Arraystring(string prsName){
		int i = Get_PrsDataNameIndex(prsName);
		if(-1 != i){
			return C_GameData[i].PrsArrayData;
		}else{
			return null;
		}
	}
	
	/// <summary>
	/// Returns the game data_char.
	/// </summary>
	/// <returns>The game data_char.</returns>
	/// <param name="prsName">Prs name.</param>
	/// <param name="Index">Index.</param>
	public char _ReturnGameData_char(string prsName,int Index){
		int i = Get_PrsDataNameIndex(prsName);
		if(-1 != i){
			return C_GameData[i].PrsData[Index];
		}else{
			return ' ';
		}
	}

	/// <summary>
	/// Get_s the prs data name index.
	/// </summary>
	/// <returns>The prs data name index.</returns>
	/// <param name="prsName">Prs name.</param>
	public int Get_PrsDataNameIndex(string prsName){
		for(int i = 0 ; i < MAX_PrsDATA ; i++ ){
			if(prsName == C_GameData[i].PrsDataName){
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Debug_s the delete all player prefs.
	/// </summary>
	public void Debug_deleteAllPlayerPrefs(){
		Debug.Log("deleteAllPlayerPrefs");
		//クリアーして、0初期化データセーブする。
		PlayerPrefs.DeleteAll();
		for(int i = 0 ; i < MAX_PrsDATA ; i++ )
		{
			C_GameData[i].InitData();
			SetPrsDate(i);
		}
		if(UnityEngine.Application.isPlaying) {
			// Reloads the current scene so that screens read the reset data.
			Application.LoadLevel (Application.loadedLevelName);
		}
	}
	/// <summary>
	/// Debug_s the set all player prefs.
	/// </summary>
	public void Debug_setAllPlayerPrefs(){
		Debug.Log("setAllPlayerPrefs");
		//最大データをセーブする。
		for(int i = 0 ; i < MAX_PrsDATA ; i++ )
		{
			C_GameData[i].MaxData();
			SetPrsDate(i);
		}
		if(UnityEngine.Application.isPlaying) {
			Application.LoadLevel (Application.loadedLevelName);
		}
	}
}
