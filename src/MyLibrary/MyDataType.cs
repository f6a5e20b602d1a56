/*
 * Holds two zoom-depth constants and a static door-key count shared across scenes.
 */
using UnityEngine;

namespace MyLibrary{
    /// <summary>
    /// ゲーム内用データ
    /// </summary>
    public class MyDataType :MonoBehaviour {
        // オブジェクトの拡大比率（同一深度にあるアイテムを重ならないように拡大する為の深度）
        public const int STAGE_OBJ_ZOOM_DEPTH = 50;
        public const int ITEM_ICON_ZOOM_DEPTH = 100;

        //ドア、チェンジゲートの鍵所有数
        public static int _intDoorKeyNum = 0;
    }
}
