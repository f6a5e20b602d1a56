/// <summary>
/// グローバル参照(GC.C_AudioManager)と共通の列挙型。
/// </summary>
public class GC
{
	//AudioManagerのAwakeで登録される
	public static AudioManager C_AudioManager;
}

/// <summary>
/// サウンドの種類.
/// </summary>
public enum enumSoundType
{
	NoType,
	BGM,
	SE
}

/// <summary>
/// 画面演出の種類.
/// </summary>
public enum EffectType
{
	Brack_IN,
	Brack_OUT,
	White_IN,
	White_OUT
}

/// <summary>
/// シーン切替演出の種類（先頭＝新規シーンは黒から登場）.
/// </summary>
public enum EffectMainType
{
	TYPE_BRACK,
	TYPE_WHITE
}

/// <summary>
/// キャラアニメーションイベント.
/// </summary>
public enum enumAmEv
{
	CharaSelectZoom_Start,
	CharaSelectZoom_End
}

/// <summary>
/// NGUI_Renderの描画順.
/// </summary>
public enum EnumRenderType
{
	Default,
	Flomt,
	Back
}
