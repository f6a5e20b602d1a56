using UnityEngine;

/// <summary>
/// アニメーション制御スクリプトの基底.
/// </summary>
public class Animation_DataLibrary : MonoBehaviour
{
}
