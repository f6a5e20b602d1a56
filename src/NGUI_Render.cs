using UnityEngine;

/*
 * ■使用規約
 * 1.UIPanelを使わないこと
 * 
 */

public class NGUI_Render : MonoBehaviour {
	
	public EnumRenderType RenderType;
	private int RenderQueue = 4000;		//NGUIの解像度に対応するためのintの値
	
	void OnValidate() {
	}
	

	void Awake() {
		// Default leaves the materials untouched.
		if(RenderType == EnumRenderType.Default){
			return;
		}
		changeRender();
		base.renderer.material.renderQueue = RenderQueue;
		//子供に同期する
		Transform mTrans = this.transform;
		for(int i = 0 ; i < mTrans.childCount ; i++){
			// Only direct children with a renderer are changed; grandchildren keep their own queue.
			if(null != mTrans.GetChild(i).gameObject.renderer){
				mTrans.GetChild(i).gameObject.renderer.material.renderQueue = RenderQueue;
			}
		}
	}
	
	//FlomtかBackかによってRenderQueueを変更する
	private void changeRender(){
		if(RenderType == EnumRenderType.Flomt){
			RenderQueue = 4000;
		}else{
			RenderQueue = -4000;
		}
	}
}
