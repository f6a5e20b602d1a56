/*
 * Manages up to ten sounds, each kept in a slot that pairs a name with an AudioSource added to
 * this object and a clip loaded from Resources under "Audio/". Callers register a sound with
 * _SetData, then play, stop, fade or destroy it by name, by sound type or all at once. A sound
 * must be registered before _Play or _ReturnSoundLength can find it. The first instance to wake
 * registers itself in GC.C_AudioManager and creates the slots. Only one fade-out is tracked at a
 * time, through IE_Coroutine, its slot index and its saved volume, and any stop or destroy that
 * touches that slot ends the fade first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 **	@brief	音回りクラス
 **	@param	音楽再生管理
 *//*******************************/
public class AudioManager : MonoBehaviour 
{
	/// <summary>
	/// The slot count is fixed, so a registration made while all ten slots hold a source is
	/// silently dropped.
	/// </summary>
	private const int MAX_SOUND = 10;					//アタッチするAudioSourceコンポーネントの総数
	
	class SoundClass
	{
		public enumSoundType enSoundType;				//サウンドの種類.
		public string SoundName;						//AudioClipのロードパス.
		public AudioSource ASource;						//AudioSourceの格納.
		/// <summary>
		/// This is set from _SetData's BatchControl argument; when true, the slot is skipped by
		/// unforced stop-all and destroy-all.
		/// </summary>
		public bool NotBatchControl;					//一括コントロールから外す.
	}
	
	//コルーチン使用.
	System.Collections.IEnumerator IE_Coroutine;		//コルーチン格納.
	/// <summary>
	/// MAX_SOUND serves as the marker for "no fade running", and code compares against it before
	/// using the value as an index.
	/// </summary>
	private int st_IECoroutineControlINDEX = MAX_SOUND;	//使用配列保存.
	private float st_IECoroutineVolume;					//フェード前の音量.
	
	SoundClass[] C_SoundClass = new SoundClass [MAX_SOUND];

	
	/**
	 **	初期化
	*//*******************************/
	//=============================================================================
	void Awake()
	{
		AwakeAudioManager();
	}
	
	public void AwakeAudioManager()
	{
		//ﾊﾟﾌﾞﾘｯｸから参照を取る為にｺﾞｰﾙﾄﾞﾏﾈｰｼﾞｬｰにAudioManagerｺﾝﾎﾟｰﾈﾝﾄから取得したC_AudioManagerを渡す
		//ﾊﾟﾌﾞﾘｯｸから使用する時は、参照を取るだけで良い。（使い方＝ GC.C_AudioManager._Play( SoundName );）
		if(GC.C_AudioManager == null)
		{
			// Only the instance that registers creates slots; any later instance leaves its own
			// C_SoundClass entries null.
			GC.C_AudioManager = this;
			for(int Index = 0; Index < MAX_SOUND; Index ++)
			{
				C_SoundClass[Index] = new SoundClass();
			}
		}
	}
	
	//=============================================================================
	void OnApplicationQuit()
	{
		//オブジェクトを削除、アタッチしたコンポーネントを全部無効
		_Destroy(true);
		// This runs after _Destroy(true), so every source has been released before the slots are
		// dropped.
		for(int Index = 0; Index < MAX_SOUND; Index ++)
		{
			C_SoundClass[Index] = null;
		}
	}
	
	/*
	 **	処理メソッド群
	*//*******************************/
	//=============================================================================
	/// <summary>
	/// 音楽すべて停止.
	/// </summary>
	public void _ALLSoundStop()
	{
		_Stop(true);
	}

	/// <summary>
	/// 音楽すべて破棄.
	/// </summary>
	public void _ALLSoundDestroy()
	{
		_Destroy(true);
	}


	/// <summary>
	/// オーディオセット
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	/// <param name="enumSelectSoundType"> サウンドの種類.</param>
	/// <param name="AuVolume">音量.</param>
	/// <param name="LoopFlg">ループフラグ.</param>
	/// <param name="BatchControl">一括コントロールするか.</param>
	public void _SetData( string SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType ,bool BatchControl = false, float AuVolume = 1, bool LoopFlg = true )
	{
		SetSoundData( SoundName, enumSelectSoundType, BatchControl, AuVolume, LoopFlg);
	}


	/// <summary>
	/// 音楽再生.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	public void _Play( string SoundName )
	{
		PlaySound( SoundName );
	}

	/// <summary>
	/// 音楽停止.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	public void _Stop( params string[] SoundName )
	{
		StopSound( SoundName );
	}

	/// <summary>
	/// 音楽停止.（グループ）
	/// </summary>
	/// <param name="enumSelectSoundType"> サウンドの種類.</param>
	/// <param name="ForcedProcessFlg">一括音楽制御の無効を無視するか.</param>
	public void _Stop( enumSoundType enumSelectSoundType , bool ForcedProcessFlg = false)
	{
		// The empty array sends StopSound down its by-type path instead of matching names.
		string[] SoundName = new string[]{};		//あってないような宣言.
		StopSound( SoundName ,enumSelectSoundType , ForcedProcessFlg);
	}

	/// <summary>
	/// 音楽停止.
	/// </summary>
	/// <param name="ForcedProcessFlg">一括音楽制御の無効を無視するか.</param>
	public void _Stop( bool ForcedProcessFlg = false )
	{
		// An empty array together with NoType selects StopSound's stop-all path.
		string[] SoundName = new string[]{};		//あってないような宣言.
		StopSound( SoundName ,enumSoundType.NoType , ForcedProcessFlg );
	}


	/// <summary>
	/// 音楽停止.
	/// </summary>
	/// <param name="SoundName">ファイル名.</param>
	/// <param name="StopTime">停止時間.</param>
	public void _StopEffect( string SoundName , float StopTime )
	{
		StopSoundEffect( SoundName , StopTime );
	}


	/// <summary>
	/// 音楽破棄.
	/// </summary>
	/// <param name="SoundName">ファイル名.</param>
	public void _Destroy( params string[] SoundName  )
	{
		DestroySound( SoundName  );
	}

	/// <summary>
	/// 音楽破棄.
	/// </summary>
	/// <param name="enumSelectSoundType"> サウンドの種類.</param>
	/// <param name="ForcedProcessFlg">一括音楽制御の無効を無視するか.</param>
	public void _Destroy( enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false   )
	{
		string[] SoundName = new string[]{};		//あってないような宣言.
		DestroySound( SoundName,enumSelectSoundType , ForcedProcessFlg );
	}

	/// <summary>
	/// 音楽破棄.
	/// </summary>
	/// <param name="ForcedProcessFlg">一括音楽制御の無効を無視するか.</param>
	public void _Destroy( bool ForcedProcessFlg = false   )
	{
		string[] SoundName = new string[]{};		//あってないような宣言.
		DestroySound( SoundName,enumSoundType.NoType , ForcedProcessFlg );
	}


	/// <summary>
	/// 音楽: サウンドの長さを取得.
	/// </summary>
	/// <param name="SoundName">ファイル名.</param>
	/// <returns>サウンドの長さ.</returns>
	public float _ReturnSoundLength( string SoundName )
	{
		return ReturnSoundLength( SoundName );
	}
	//=============================================================================

	//リソースロード.
	AudioClip AudioClipLoadRetrun(string SoundName)	
	{
		// The path is relative to a Resources folder; an unknown name yields a null clip, which
		// play, stop and length lookups then pass over.
		string AssetLoadPath = "Audio/" + SoundName;
		AudioClip Clip = Resources.Load(AssetLoadPath) as AudioClip;
		return Clip;
	}
	
	
	//▼説明: オーディオセット.
	/// <summary>
	/// オーディオセット.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	/// <param name="enumSelectSoundType"> サウンドの種類.</param>
	/// <param name="AuVolume">音量.</param>
	/// <param name="LoopFlg">ループフラグ.</param>
	/// <param name="BatchControl">一括コントロールするか.</param>
	/// 
	void SetSoundData( string SoundName, enumSoundType enumSelectSoundType, bool BatchControl,float AuVolume ,bool LoopFlg)
	{
		// A name already held by a slot is left untouched, so its first volume, loop and type
		// settings stay in force.
		for(int Index = 0; Index < MAX_SOUND; Index ++)
		{
			//前回と同じなら、処理しない.
			if((SoundName == C_SoundClass[Index].SoundName ))
			{
				return;					//ロードは一回のみで、あとは再生と止めるだけでいい。
			}
		}

		// Takes the first slot without a source, so slots freed by RefreshAudioSource get reused.
		for(int Index = 0; Index < MAX_SOUND; Index ++)
		{
			//AudioSourseがまだ無かったら（アタッチされていなかったら）
			if(null == C_SoundClass[Index].ASource)
			{
				C_SoundClass[Index].SoundName = SoundName;
				C_SoundClass[Index].NotBatchControl = BatchControl;
				C_SoundClass[Index].enSoundType = enumSelectSoundType;
				C_SoundClass[Index].ASource = this.gameObject.AddComponent<AudioSource>();
				C_SoundClass[Index].ASource.Stop();
				C_SoundClass[Index].ASource.clip = AudioClipLoadRetrun( SoundName );				//アタッチされているC_SoundClass[Index].ASource.clipにSoundNameを登録し音楽ファイルを入る用意をする
				C_SoundClass[Index].ASource.volume = AuVolume;				//デフォルト音量値1
				C_SoundClass[Index].ASource.loop = LoopFlg;					//ループ再生

				break;
			}
		}
	}

	/// <summary>
	/// オーディオスタート.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	/// 
	void PlaySound( string SoundName )
	{
		for(int Index = 0; Index < MAX_SOUND; Index ++)
		{
			// Only the first slot with this name is touched, and it restarts from the beginning
			// even if it is already playing.
			if((SoundName == C_SoundClass[Index].SoundName) && (null != C_SoundClass[Index].ASource.clip))
			{
				C_SoundClass[Index].ASource.Stop();					//もし一度すでに再生していたらリセットして再生する
				C_SoundClass[Index].ASource.Play();
				break;
			}
		}
	}

	/// <summary>
	/// サウンドの長さを取得.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	/// <returns>サウンドの長さを返すよん</returns>
	float ReturnSoundLength( string SoundName )
	{
		// Returns the clip length in seconds, or 0 for an empty name, an unregistered name or a
		// missing clip; AppButtonManager waits exactly this long.
		if(SoundName.Length > 0)
		{
			for(int Index = 0; Index < MAX_SOUND; Index ++)
			{
				if((null != C_SoundClass[Index].ASource)
				    && (null != C_SoundClass[Index].ASource.clip)
				    && (SoundName == C_SoundClass[Index].SoundName))
				{
					return C_SoundClass[Index].ASource.clip.length;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// オーディオストップ.
	/// </summary>
	/// <param name="SoundName"> ファイル名.</param>
	/// <param name="enumSelectSoundType"> サウンドの種類.</param>
	/// <param name="ForcedProcessFlg"> 強制的に処理するかフラグ.</param>
	/// 強制的に処理するかフラグとは
	/// >>BGM全部を一括して再生 or 全部を一括して停止　するメソッドを作るとして 処理を実行したくない場合はtrueにすればいいよん <<
	void StopSound( string[] SoundName , enumSoundType enumSelectSoundType = enumSoundType.NoType , bool ForcedProcessFlg = false)
	{
		// There are three modes. Named sounds stop regardless of batch settings. With no names and
		// a type, every playing slot of that type stops. With neither, every playing slot stops
		// unless it is exempt from batch control and ForcedProcessFlg is false.
		if(SoundName.Length >0)
		{
			for(int ReadOnlyIndex = 0; ReadOnlyIndex < SoundName.Length; ReadOnlyIndex ++)
			{
				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					//SoundNameが未指定じゃなかった場合.
					if((null != C_SoundClass[Index].ASource)
					   && (null != C_SoundClass[Index].ASource.clip)
					   && (SoundName[ReadOnlyIndex] == C_SoundClass[Index].SoundName))
					{
						// Ends a running fade on this slot, with its volume restored.
						if( Index == st_IECoroutineControlINDEX )
						{
							StopIE_Coroutine();
						}				
						C_SoundClass[Index].ASource.Stop();				//指定された音楽を停止する
					}
				}
			}
		}
		else
		{
			//SoundNameが未指定だった場合、enumSelectSoundTypeの条件が合っていたらストップ、合っていなかったらスルー.
			if( enumSoundType.NoType != enumSelectSoundType)
			{
				// Checking against the MAX_SOUND marker keeps the index in range before the fading
				// slot's type is read.
				if( MAX_SOUND > st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType )
				{
					StopIE_Coroutine();
				}

				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					if((null != C_SoundClass[Index].ASource)
					   && (enumSelectSoundType == C_SoundClass[Index].enSoundType)
					   && (C_SoundClass[Index].ASource.isPlaying))
					{
						C_SoundClass[Index].ASource.Stop();				//指定された音楽を停止する
					}
				}
			}
			else
			{
				//SoundNameが未指定だった場合、一括コントロールの条件に引っかからなかったらストップ、引っかかったらスルー.
				StopIE_Coroutine();

				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					if((null != C_SoundClass[Index].ASource)
					   && ( C_SoundClass[Index].ASource.isPlaying))
					{
						if( ForcedProcessFlg || !C_SoundClass[Index].NotBatchControl )
						{
							C_SoundClass[Index].ASource.Stop();				//指定された音楽を停止する
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// フェードアウト.
	/// </summary>
	/// <param name="SoundName">ファイル名</param>
	/// <param name="StopTime">停止時間.</param>
	void StopSoundEffect(  string SoundName , float StopTime)
	{
		for(int Index = 0; Index < MAX_SOUND; Index ++)
		{
			//SoundNameの名前のBGMならフェードアウトさせる
			if((null != C_SoundClass[Index].ASource
			    && null != C_SoundClass[Index].ASource.clip
			    && (SoundName == C_SoundClass[Index].SoundName)
			    && C_SoundClass[Index].ASource.isPlaying))
			{
				// Only one fade runs at a time; starting a new one ends the previous fade at once.
				StopIE_Coroutine();
				// Only the first playing slot with this name fades. Its volume is saved so that
				// StopIE_Coroutine can restore it if the fade is cut short.
				IE_Coroutine = IE_StopSoundEffect( Index , StopTime );
				st_IECoroutineControlINDEX = Index;
				st_IECoroutineVolume = C_SoundClass[Index].ASource.volume;
				StartCoroutine( IE_Coroutine );
				break;
			}
		}

	}
	
	/// <summary>
	/// Does nothing when no fade is stored, which includes the case where IE_StopSoundEffect has
	/// already finished and cleared it.
	/// </summary>
	void StopIE_Coroutine()
	{
		if( null != IE_Coroutine )
		{
			StopCoroutine(IE_Coroutine);
			IE_Coroutine = null;
			// A cut fade ends as a finished one: the sound stopped, its volume restored.
			C_SoundClass[st_IECoroutineControlINDEX].ASource.Stop();
			C_SoundClass[st_IECoroutineControlINDEX].ASource.volume = st_IECoroutineVolume;
			st_IECoroutineControlINDEX = MAX_SOUND;
		}
	}
	
	/// <summary>
	/// フェードアウトエフェクト.
	/// </summary>
	/// <param name="Index">コンポーネントの格納配列.</param>
	/// <param name="StopTime">停止時間.</param>
	IEnumerator IE_StopSoundEffect( int Index , float StopTime)
	{
		// Volume falls linearly from its starting value: with StopTime 2 and volume 0.8 it is 0.6
		// after 0.5 s and 0.3 after 1.25 s.
		float fStopTime = StopTime;
		float fVol = C_SoundClass[Index].ASource.volume;
		while( true )
		{
			fStopTime -= Time.deltaTime;
			// Once time runs out, volume is held at 0 for one frame before the stop. A StopTime of
			// 0 or less takes this branch on the first frame, so the division below never receives
			// it.
			if( fStopTime <= 0.0f )
			{
				fStopTime = 0;
				C_SoundClass[Index].ASource.volume = fStopTime;
				yield return 0;
				break;
			}
			C_SoundClass[Index].ASource.volume = fStopTime * fVol / StopTime;
			yield return 0;
		}

		// A finished fade leaves the slot stopped at its original volume and clears the fade
		// state, just as StopIE_Coroutine does.
		C_SoundClass[Index].ASource.Stop();				//指定された音楽を停止する
		C_SoundClass[Index].ASource.volume = fVol;		
		IE_Coroutine = null;
		st_IECoroutineControlINDEX = MAX_SOUND;

	}

	/// <summary>
	/// 音楽破棄.
	/// </summary>
	/// <param name="SoundName">ファイル名.</param>
	/// <param name="ForcedProcessFlg">一括音楽制御の無効を無視するか.</param>
	void DestroySound( string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType ,bool ForcedProcessFlg = false )
	{
		// Uses the same three selection modes as StopSound, but matching slots are freed instead
		// of stopped, and in by-type mode a slot's playing state doesn't matter.
		if(SoundName.Length >0)
		{
			for(int ReadOnlyIndex = 0; ReadOnlyIndex < SoundName.Length; ReadOnlyIndex ++)
			{
				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					//SoundNameが未指定じゃなかった場合.
					if( (null != C_SoundClass[Index].ASource)
					   && (null != C_SoundClass[Index].ASource.clip)
					   && (SoundName[ReadOnlyIndex] == C_SoundClass[Index].SoundName))
					{
						if( Index == st_IECoroutineControlINDEX )
						{
							StopIE_Coroutine();
						}								
						RefreshAudioSource( Index );
					}
				}
			}
		}
		else
		{
			//SoundNameが未指定だった場合、enumSelectSoundTypeの条件が合っていたらストップ、合っていなかったらスルー.
			if( enumSoundType.NoType != enumSelectSoundType)
			{
				if( MAX_SOUND > st_IECoroutineControlINDEX && enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType )
				{
					StopIE_Coroutine();
				}
				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					if((null != C_SoundClass[Index].ASource) && (null != C_SoundClass[Index].ASource.clip) && (enumSelectSoundType == C_SoundClass[Index].enSoundType))
					{
						RefreshAudioSource( Index );
					}
				}
			}
			else
			{
				StopIE_Coroutine();
				for(int Index = 0; Index < MAX_SOUND; Index ++)
				{
					//SoundName未指定なら全削除
					if(null != C_SoundClass[Index].ASource)
					{
						if( ForcedProcessFlg || !C_SoundClass[Index].NotBatchControl )
						{
							RefreshAudioSource( Index );					//音楽破棄する
						}
					}
				}
			}
		}
		
		// Lets clips that no source references any longer be unloaded from memory.
		Resources.UnloadUnusedAssets();
	}
	
	void RefreshAudioSource( int Index)
	{
		// Clearing the name and type and nulling ASource frees the slot for the next SetSoundData.
		if( Index < C_SoundClass.Length )
		{
			//オーディオ再生を停止
			C_SoundClass[Index].ASource.Stop();
			
			C_SoundClass[Index].SoundName = null;
			C_SoundClass[Index].enSoundType = enumSoundType.NoType;

			//音楽コンポーネント外側から破棄ー.
			Destroy( C_SoundClass[Index].ASource );
			
			//オーディオソースクリア
			C_SoundClass[Index].ASource.clip = null;
			
			//オーディオ破棄
			Destroy( C_SoundClass[Index].ASource );				//音楽コンポーネント破棄.
			
			//オーディオソースNULL
			C_SoundClass[Index].ASource = null;
		}
	}
}
