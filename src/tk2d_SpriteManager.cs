using UnityEngine;

/// <summary>
/// キャラクターのスプライト管理（各キャラにアタッチ）.
/// </summary>
public class tk2d_SpriteManager : MonoBehaviour
{
}
