/*
 * Provides static helpers for rounding, prefab instantiation under a parent, audio loading, sprite
 * depth, button wiring, field clearing by reflection, GCD, alpha tweens and text replacement.
 * Every instantiation overload goes through setParrent, which parents the new object and then
 * resets its local scale and position. The Retrun variants hand the instance back to the caller,
 * as GameManager's popup code does.
 */
using UnityEngine;

namespace MyLibrary{
    public class MyMethod : MonoBehaviour {
        /// <summary>
        /// Rounds half away from zero at iDigits decimals. For example, 1.25 with 1 digit gives
        /// floor(12.5+0.5)/10 = 1.3, and -1.25 gives ceiling(-12.5-0.5)/10 = -1.3. Zero takes the
        /// ceiling branch.
        /// </summary>
        public static double ToHalfAdjust(double dValue, int iDigits) {
            double dCoef = System.Math.Pow(10, iDigits);

            return dValue > 0 ? System.Math.Floor((dValue * dCoef) + 0.5) / dCoef :
                System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
        }

        #region オブジェクト生成
        /// <summary>
        /// プレハブからインスタンスを生成.(↓の引数にScale(1,1,1)をセット）
        /// </summary>
        public static void _ObjectInstanceStart(GameObject goInstObj, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos){
            GameObject goInstance = Instantiate(goInstObj) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, v3Scale, v3Pos);
            // Setting goInstance to null only clears the local variable; the created object stays
            // in the scene under its parent.
            goInstance = null;
        }

        /// <summary>
        /// プレハブからインスタンスを生成.(↑にScale(1,1,1)と座標(0,0,0)をセット）
        /// </summary>
        public static void _ObjectInstanceStart(GameObject goInstObj, Transform ParentTransform){
            GameObject goInstance = Instantiate(goInstObj) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, Vector3.one, Vector3.zero);
            goInstance = null;
        }

        public static GameObject _ObjectInstanceStartRetrun(GameObject goInstObj, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos){
            GameObject goInstance = Instantiate(goInstObj) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, v3Scale, v3Pos);
            return goInstance;
        }

        public static GameObject _ObjectInstanceStartRetrun(GameObject goInstObj, Transform ParentTransform){
            GameObject goInstance = Instantiate(goInstObj) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, Vector3.one, Vector3.zero);
            return goInstance;
        }

        /// <summary>
        /// Resourceの読み込みパスチェック.
        /// </summary>
        private static bool Check_ResourcesFilePath(string ResLoadPath){
            return true;
        }

        /// <summary>
        /// プレハブからインスタンスを生成.(↓の引数にScale(1,1,1)をセット）
        /// </summary>
        public static void _ObjectInstanceStart(string ResLoadName, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos){
            if (!Check_ResourcesFilePath(ResLoadName)) return;
            // If Resources.Load finds nothing at the path, it returns null and Instantiate throws.
            // The name must therefore be a path under a Resources folder, given without its
            // extension.
            GameObject goInstance = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, v3Scale, v3Pos);
            goInstance = null;
        }

        /// <summary>
        /// プレハブからインスタンスを生成.(↑にScale(1,1,1)と座標(0,0,0)をセット）
        /// </summary>
        public static void _ObjectInstanceStart(string ResLoadName, Transform ParentTransform){
            if (!Check_ResourcesFilePath(ResLoadName)) return;
            GameObject goInstance = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, Vector3.one, Vector3.zero);
            goInstance = null;
        }

        public static GameObject _ObjectInstanceStartRetrun(string ResLoadName, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos){
            if (!Check_ResourcesFilePath(ResLoadName))  return null;
            GameObject goInstance = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, v3Scale, v3Pos);
            return goInstance;
        }

        public static GameObject _ObjectInstanceStartRetrun(string ResLoadName, Transform ParentTransform){
            if (!Check_ResourcesFilePath(ResLoadName)) return null;
            GameObject goInstance = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref goInstance, ref ParentTransform, Vector3.one, Vector3.zero);
            return goInstance;
        }
        #endregion

        /// <summary>
        /// AudioClip読み込み
        /// </summary>
        public static AudioClip _AudioClipLoadRetrun(string AudioName){
            // Clips live under Resources/Audio. A missing name, or an asset that is not an
            // AudioClip, gives null through the as cast.
            return Resources.Load("Audio/" + AudioName) as AudioClip;
        }

        /// <summary>
        /// 親設定
        /// </summary>
        public static void setParrent(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos){
            goChild.transform.parent = goParrent.transform;
            goChild.transform.localScale = v3Scale;
            goChild.transform.localPosition = v3Pos;
        }

        public static void setParrent(ref GameObject goChild, ref Transform TfParrent, Vector3 v3Scale, Vector3 v3Pos){
            // Parenting comes first because assigning Transform.parent keeps the world transform
            // and adjusts the local values. Setting localScale and localPosition afterward makes
            // them relative to the new parent. A null parent puts the object at the scene root.
            goChild.transform.parent = TfParrent;
            goChild.transform.localScale = v3Scale;
            goChild.transform.localPosition = v3Pos;
        }

        /// <summary>
        /// セットされた画像の深度を設定（ポップアップ画面の深度調整などに特化したメソッドです）
        /// </summary>
        /// <param name="goObject">深度変更するオブジェクト</param>
        /// <param name="intDepth">設定する深度</param>
        public static void _setDepth(ref GameObject goObject, int intDepth){
            // Only a UISprite receives the depth; objects carrying other widget types are left
            // unchanged.
            if (null != goObject.GetComponent<UISprite>()){
                goObject.GetComponent<UISprite>().depth = intDepth;
            }
        }

        /// <summary>
        /// GameButtonManagerをセットしてメソッドを呼ぶ
        /// </summary>
        /// <param name="goTargetObj">本体</param>
        /// <param name="strFuncName">コール先メソッド名</param>
        /// <param name="strArgument">引数文(string型共通は空)</param>
        /// <param name="intArgument">引数文(int型共通は0)</param>
        /// <param name="arrFlg">引数文(bool型共通はfalse)</param>
        /// <param name="DoNotUseflags">未使用</param>
        public static void _setGbm(ref GameObject goTargetObj, string strFuncName, string strArgument = "", int intArgument = 0, bool arrFlg = false, bool DoNotUseflags = false){
			// A null function name returns before any field is written, but an empty name is still
			// written.
			if (null == strFuncName) return;
			GameButtonManager goGBM = goTargetObj.GetComponent<GameButtonManager>();
			goGBM.functionName = strFuncName;
			goGBM.strArgument = strArgument;
			goGBM.intArgument = intArgument;
            goGBM.arrFlg = arrFlg;
			goGBM = null;
		}

        /// <summary>
        /// スクリプトにあるDestroy命令をしていないAtransformやgameObjectオブジェクトを一斉に検索し該当するオブジェクトをDestroyする
        /// </summary>
        /// <param name="TargetClass">スクリプト未登録のTransformオブジェクト</param>
        /// <param name="PropertyName">対象を絞る場合は変数名を入力</param>
        public static void _InstantiateObjectSDestroy<T>(ref T TargetClass, params string[] PropertyName){
            // Uses public fields. Every non-null field is set to null, and only GameObject values
            // are destroyed first.
            System.Reflection.FieldInfo[] fields = TargetClass.GetType().GetFields();

            // With no names given, every public field is cleared. GetFields without binding flags
            // returns public instance and static fields alike, so public statics are cleared as
            // well.
            if (0 == PropertyName.Length){
                foreach (System.Reflection.FieldInfo field in fields){
                    if (null != field.GetValue(TargetClass)){
                        if (typeof(GameObject) == field.FieldType && null != field){
                            GameObject.Destroy((field.GetValue(TargetClass) as GameObject));
                        }
                        field.SetValue(TargetClass, null);
                    }
                }
            }else{
                // Each given name is looked up on its own, so a repeated name finds the field
                // already null and changes nothing more.
                foreach (string PropertyNameTxt in PropertyName){
                    foreach (System.Reflection.FieldInfo field in fields){
                        if (field.Name == PropertyNameTxt){
                            if (null != field.GetValue(TargetClass)){
                                if (typeof(GameObject) == field.FieldType && null != field){
                                    GameObject.Destroy((field.GetValue(TargetClass) as GameObject));
                                }
                                field.SetValue(TargetClass, null);
                            }
                            // Stops at the first field with that name. Names that match nothing
                            // are skipped.
                            break;
                        }
                    }
                }
            }
        }

        //最大公約数を求める
        public static float GreatestCommonDivisor(float DataA, float DataB){
            // Swapping puts the larger value first. For example, 12 and 18 swap to 18 and 12; 18 %
            // 12 = 6, then 12 % 6 = 0, so the result is 6.
            if (DataA < DataB){
                float tmp;
                tmp = DataA;
                DataA = DataB;
                DataB = tmp;
            }

            // A zero divisor would give a NaN remainder; the divisor of a and 0 is a.
            if (0 == DataB){
                return DataA;
            }

            float Rem;
            // Float % can leave small non-zero remainders with fractional inputs, so the loop may
            // go on longer than expected.
            while ((Rem = DataA % DataB) != 0){
                DataA = DataB;
                DataB = Rem;
            }
            return DataB;
        }

        //TweenAlpha
        public static void _setTweenAlpha(ref GameObject TalgetObj, float fDtime = 1, float fFrom = 1, float fTo = 0){
            //TweenAlphaコンポーネントａｔｔａｃｈ
            TweenAlpha _aTween = TalgetObj.GetComponent<TweenAlpha>();
            // The TweenAlpha is added only when missing, so repeated calls reset and replay one
            // component. The defaults fade from 1 to 0 over 1 second, played once.
            if (null == _aTween){
                TalgetObj.AddComponent<TweenAlpha>();
                _aTween = TalgetObj.GetComponent<TweenAlpha>();
            }

            _aTween.ResetToBeginning();
            _aTween.from = fFrom;
            _aTween.to = fTo;
            _aTween.style = UITweener.Style.Once;
            _aTween.duration = fDtime;
            _aTween.Play();
        }

        /// <summary>
        /// フロート型切り捨て
        /// </summary>
        /// <param name="fValue">値.</param>
        /// <param name="iDigits">指定桁数.</param>
        public static float FloatRoundDown(float fValue, int iDigits){
            // Floors toward negative infinity at iDigits decimals. For example, 1.29 with 1 digit
            // gives 12.9, which floors to 12, so 1.2; -1.21 gives -12.1, which floors to -13, so
            // -1.3.
            double dCoef = System.Math.Pow(10, iDigits);
            double dValue = (System.Math.Floor(fValue * dCoef) / dCoef);

            return (float)dValue;
        }

        /// <summary>
        /// オブジェクトをローカル軸で回転させる
        /// </summary>
        /// <param name="goObj">対象オブジェクト</param>
        /// <param name="v3Rotate">回転値</param>
        public static void _setLocalRotate(ref GameObject goObj, Vector3 v3Rotate){
            // Takes Euler angles in degrees and applies them relative to the parent.
            goObj.transform.localRotation = Quaternion.Euler(v3Rotate);
        }

        /// <summary>
        /// 指定文字置き換え処理
        /// </summary>
        /// <param name="stText">元の文</param>
        /// <param name="TargetText">置換対象文字群(１文字分処理)</param>
        /// <returns></returns>
        public static string _TextReplacement(string stText, char TargetText = '@'){
            //返却値初期化
            string sReturn = string.Empty;

            //元文がなければ返却値はなし
            if (string.Empty != stText) {
                //置換実行
                sReturn = stText.Replace(TargetText, '\n');
            }
            // Every occurrence of the marker becomes a newline, so A@B@C becomes three lines.
            // Empty input returns empty.
            return sReturn;
        }
    }
}
