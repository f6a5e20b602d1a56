/*
 * Writes text passed in by GameManager into the gallery-info label.
 */
using UnityEngine;

public class Window_GallaryInfo : MonoBehaviour {
    [SerializeField]
    private UILabel Text_GallaryInfo;

    public void SetTextData(string m_Text){
        Text_GallaryInfo.text = m_Text;
    }
}
