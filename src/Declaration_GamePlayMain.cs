using UnityEngine;

/// <summary>
/// GamePlayMainが参照するシーンのオブジェクト宣言.
/// </summary>
public class Declaration_GamePlayMain : GameManager
{
	[System.Serializable]
	public class ClassGage
	{
		public TweenColor Twc_GazeHart;
		public TweenColor Twc_MainGaze;
		public UISprite uis_GazeHart;
		public UISprite uis_MainGaze;

		/// <summary>
		/// ゲージ表示(0～100).
		/// </summary>
		public void _GageDataSet(float Point)
		{
			uis_MainGaze.fillAmount = Point / 100f;
		}
	}
	[System.Serializable]
	public class ClassTextField
	{
		public UILabel uLbQuestionNumber;
		public UILabel uLbAnswer_A;
		public UILabel uLbAnswer_B;
		public UILabel uLbAnswer_C;
		public UILabel uLbAnswer_D;
		public UISprite uisBackImg_A;
		public UISprite uisBackImg_B;
		public UISprite uisBackImg_C;
		public UISprite uisBackImg_D;
		public Animation AmAnswerWaku;
	}
	[System.Serializable]
	public class ClassAnswerButton
	{
		public int MAXIndex = 4;
		public UIButtonColor[] uibColorAseButtonS;
		public BoxCollider[] bcAseButtonS;
		public GameButtonManager[] gbmAseButtonS;
		public UIWidget[] uiwAseButtonS;
		public GameObject goAseButtonParent;
	}

	public ClassGage C_Gage = new ClassGage();
	public ClassTextField C_TextField = new ClassTextField();
	public ClassAnswerButton C_AnswerButton = new ClassAnswerButton();
}
