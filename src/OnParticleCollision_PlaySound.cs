using UnityEngine;

/// <summary>
/// パーティクルで起動する音アタッチ。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class OnParticleCollision_PlaySound : MonoBehaviour
{
	[SerializeField]private AudioSource AudioS;		// 再生するオーディオ
	
	/// <summary>
	/// パーティクルと当たったら
	/// </summary>
	void OnParticleCollision()
	{
		// PlayOneShot lets hits that come close together overlap instead of cutting each other
		// off.
		AudioS.PlayOneShot(AudioS.clip);
	}
}
