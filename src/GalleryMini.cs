/*
 * Shows the small gallery picture for the ending just reached. On start it builds the sprite name
 * from the stored character and gallery numbers, for example character 2 and gallery 3 give
 * illust_S_Chara2_3, and it shows the heart object only when that ending is new.
 */
using UnityEngine;
using MyLibrary;

public class GalleryMini : MonoBehaviour
{
    [SerializeField]
    private UISprite uisMiniGallery;
    [SerializeField]
    private GameObject NewHeartObj;

    private string stChangeSpriteName = "illust_S_Chara";

    // Use this for initialization
    void Start()
    {
        changeSpriteImg();
        NewHeartObj.SetActive(App_MainManager.Instance._NewEndingView);
    }

    void changeSpriteImg()
    {
        int intCharaNo = App_MainManager.Instance._CharacterNo;
        int intGalleNo = App_MainManager.Instance._GalleryNo;
        uisMiniGallery.spriteName = stChangeSpriteName + intCharaNo + "_" + intGalleNo;
    }

}
