/*
 * Moves the render queue of every particle material under this object to 3000 plus a layer offset,
 * and optionally their sorting order; Reset applies offset 0.
 */
using UnityEngine;

/// <summary>
/// レイヤー変更アタッチ。
/// </summary>
public class ParticleLayer : MonoBehaviour
{
	const int DefaultrenderQueue = 3000;
	[HideInInspector]public int p_RenderQueue;
	[SerializeField]private bool SortingLayerON = false;

	void Reset()
	{
		set_Layer(0);
	}
	/// <summary>
	/// Sets the layer.
	/// </summary>
	/// <param name="int_Layer">Int layer.</param>
	public void set_Layer(int int_Layer)
	{
		p_RenderQueue = int_Layer;
		foreach (ParticleSystem p in transform.gameObject.GetComponentsInChildren<ParticleSystem>())
		{
			// Changes the shared material, so every renderer using it is affected; layer 5 gives
			// queue 3005.
			p.renderer.sharedMaterial.renderQueue = DefaultrenderQueue + int_Layer;
			if(SortingLayerON){
				p.renderer.sortingOrder = DefaultrenderQueue + int_Layer;
			}else{
				p.renderer.sortingOrder = 0;
			}


			Debug.Log("material.renderQueue=" + p.renderer.sharedMaterial.renderQueue);
		}
	}
}
