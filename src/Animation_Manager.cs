using UnityEngine;

/// <summary>
/// キャラクターの親オブジェクト.
/// </summary>
public class Animation_Manager : MonoBehaviour
{
	private static Animation_Manager myInstance;

	//Singleton.
	public static Animation_Manager Instance
	{
		get
		{
			if(myInstance == null) 
			{ 
				myInstance = GameObject.FindObjectOfType(typeof(Animation_Manager)) as Animation_Manager;
			}
			return myInstance;
		}
	}

	//キャラの親Transform
	public Transform ReturnTransform()
	{
		return transform;
	}

	//キャラ全体の拡大率
	public void changelocalScaleScale(Vector3 v3Scale)
	{
		transform.localScale = v3Scale;
	}
}
