using UnityEngine;

public class LoadingScene : SceneControl
{
    public static string SceneName = "Loading";

    public override string SCENE_TYPE { get { return LoadingScene.SceneName; } }

    protected override void onStartScene()
    {
        base.onStartScene();
    }
}
