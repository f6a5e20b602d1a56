/*
 * Animation events pass a face code, which becomes the character's face sprite.
 */
using UnityEngine;

/// <summary>
/// キャラクターのアニメーションイベント（表情変更）.
/// </summary>
public class Animation_Even : MonoBehaviour
{
	//表情スプライト
	[SerializeField]
	private UISprite uisFace;

	//表情コードのスプライトを表示
	public void Event_FaceChange(string StFace)
	{
		uisFace.spriteName = StFace;
	}
}
