/*
 * Acts as the entry scene: after the base scene setup, it runs the app start command and then the
 * go-home command, in that order.
 */
using UnityEngine;

public class LoadingScene : SceneControl
{
    public static string SceneName = "Loading";

    public override string SCENE_TYPE { get { return LoadingScene.SceneName; } }

    protected override void onStartScene()
    {
        base.onStartScene();
        ZALVINORControlCenter.Instance.ExecuteCommand( GameAppCommands.COMMAND_START_APP );
        ZALVINORControlCenter.Instance.ExecuteCommand( GameAppCommands.COMMAND_GO_HOME );
    }
}
