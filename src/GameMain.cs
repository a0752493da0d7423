/*
 * The start: registers the scene builders with the engine stand-in, loads the Loading scene and
 * hands standard input and output to the stand-in's player loop.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameMain
{
    public static void RegisterScenes()
    {
        Engine.RegisterScene(LoadingScene.SceneName, LoadingSceneBuilder.Build);
        Engine.RegisterScene(HomeScene.SceneName, HomeSceneBuilder.Build);
        Engine.RegisterScene(GameScene.SceneName, GameSceneBuilder.Build);
    }

    public static void Start()
    {
        RegisterScenes();
        SceneManager.LoadScene(LoadingScene.SceneName);
    }

    public static void Main()
    {
        Start();
        Engine.Run(Console.In, Console.Out);
    }
}
