/*
 * Swaps a UISprite to a random atlas sprite whose name starts with OneSpriteName every SwitchTime
 * seconds while active. The name list is built once in Start, and only when OneSpriteName is set.
 * Switching needs at least two names.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class RandomSpriteChange : MonoBehaviour {

	[SerializeField]
	private float SwitchTime = 5.0f;

	[SerializeField]
	private string OneSpriteName = string.Empty;			//指定タグが含まれる名前を使用.

	//変数.
	float mDelta;
	private bool mActive = true;
	private UISprite mSprite;
	private List<string> mSpriteNames = new List<string>();
	int mIndex;

	//初期化.
	void Start ()
	{
		if( string.Empty != OneSpriteName )
		{
			RebuildSpriteList();
		}
	}

	//処理更新.
	void Update ()
	{
		// ExecuteInEditMode also runs Update in the editor, but the isPlaying check stops any
		// switching there.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && SwitchTime > 0f)
		{
			mDelta += Time.deltaTime;
			
			float dt = SwitchTime;

			if ( dt < mDelta)
			{
				// Keeps the overshoot: with SwitchTime 5 and 5.3 s accumulated, 0.3 s carries
				// toward the next switch.
				mDelta = (dt > 0f) ? mDelta - dt : 0f;

				if (mActive)
				{
					// The int overload of Random.Range excludes its maximum, so the index stays
					// inside the list; a pick may repeat the current sprite.
					mIndex = Random.Range( 0 , mSpriteNames.Count);
					
					if( mIndex >= mSpriteNames.Count )
					{
						Debug.LogError("OverIndex="+mIndex);
						return;
					}
					mSprite.spriteName = mSpriteNames[ mIndex ];
				}
			}
		}
	}


	//スプライトの入れ直し.
	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sd = sprites[i];
				
				if ( string.IsNullOrEmpty(OneSpriteName) || sd.name.StartsWith(OneSpriteName) )
				{
					mSpriteNames.Add(sd.name);
				}
			}
			mSpriteNames.Sort();
		}
	}


	//瞬きスタート.
	public void Play ()
	{
		mActive = true;
	}


	//瞬き停止.
	public void Pause ()
	{
		mActive = false;
	}
}
