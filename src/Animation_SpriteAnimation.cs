using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animation_SpriteAnimation : Animation_DataLibrary
{
	private static Animation_SpriteAnimation myInstance;
	[SerializeField]
	private tk2dSpriteAnimator[] tk2SpAmS;
	[SerializeField]
	private bool[] objViewFlg;
	[SerializeField]
	private List<MeshRenderer> Mesh_r = new List<MeshRenderer> ();

	//Singleton.
	public static Animation_SpriteAnimation Instance
	{
		get
		{
			if(myInstance == null) 
			{ 
				myInstance = GameObject.FindObjectOfType(typeof(Animation_SpriteAnimation)) as Animation_SpriteAnimation;
			}
			return myInstance;
		}
	}
		
	private void OnDestroy()
	{
		// Stopping by name only reaches coroutines started by string name, which is how
		// tk2d_SpriteAnimationPlay starts them.
		StopCoroutine("IE_JudgmentLoop");
	}
	
	private void OnValidate()
	{
		// Rebuilt on every inspector change so Mesh_r and objViewFlg stay index-aligned with
		// tk2SpAmS.
		Mesh_r.Clear();
		foreach( tk2dSpriteAnimator tk2Sp in tk2SpAmS)
		{
			if( null != tk2Sp)
			{
				Mesh_r.Add(tk2Sp.transform.GetComponent<MeshRenderer>());
			}
			else
			{
				// A null animator keeps its place, so later entries keep their indices.
				Mesh_r.Add(null);
			}
		}
		System.Array.Resize( ref objViewFlg, Mesh_r.Count );
	}


	//初期化.
	private void Awake()
	{
		// Every animator starts stopped; renderers are hidden unless objViewFlg keeps them
		// visible.
		for (int i = 0 ; i < tk2SpAmS.Length ; i++ )
		{
			tk2d_SpriteAnimationStop(i);
		}
	}


	//▼アニメーション制御.
	//tk2d_SpriteAnimation再生.
	public void tk2d_SpriteAnimationPlay( int AnimationIndex )
	{
		if (tk2SpAmS.Length > AnimationIndex && null != tk2SpAmS[AnimationIndex])
		{
			Mesh_r[AnimationIndex].enabled = true;
			tk2SpAmS[ AnimationIndex].Play();
			// Each Play starts another watcher, so replaying an index leaves several loops waiting
			// on it.
			StartCoroutine("IE_JudgmentLoop", AnimationIndex );
		}
	}

	//tk2d_SpriteAnimation停止.
	public void tk2d_SpriteAnimationStop( int AnimationIndex )
	{
		if (tk2SpAmS.Length > AnimationIndex && null != tk2SpAmS[AnimationIndex])
		{
			// A true flag keeps the last frame visible after stopping.
			if( !objViewFlg[AnimationIndex])
			{
				Mesh_r[AnimationIndex].enabled = false;
			}
			tk2SpAmS[ AnimationIndex].Stop();
		}
	}


	//アニメーション停止まで待機.
	private IEnumerator IE_JudgmentLoop( int AnimationIndex )
	{
		while( tk2SpAmS[ AnimationIndex ].Playing )
		{
			yield return 0;
		}
		tk2d_SpriteAnimationStop( AnimationIndex );
	}
}
