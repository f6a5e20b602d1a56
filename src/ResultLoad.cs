/*
 * Routes to the next scene as soon as it starts: to the gallery scene when the last round recorded
 * a new ending, and otherwise to the results scene, both with a white transition.
 */
using UnityEngine;
using MyLibrary;

public class ResultLoad : GameManager
{
    protected override void Game_IStart()
    {
        SceneResult();
    }
    void SceneResult()
    {
        if (App_MainManager.Instance._NewEndingView)
        {
            SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneGallery");
        }
        else
        {
            SceneLoadSetting_Next(EffectMainType.TYPE_WHITE, "SceneResults");
        }
    }
}
