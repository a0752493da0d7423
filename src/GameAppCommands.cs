/*
 * Maps app-level command names to factory methods that build the command object run for each one.
 * RegisterAll wires four of them into the control center; the other names get no handler from this
 * class. Each handler receives the triggering event and builds a fresh simple or macro command
 * named after it. The actual work therefore happens only when that command executes, not when the
 * handler is called.
 */
using GA.Framework;

public static class GameAppCommands
{
	/// <summary>
	/// Init the app.
	/// </summary>
    public const string COMMAND_INIT_APP = "Command.GameApp.Init";
    public const string COMMAND_START_APP = "Command.GameApp.Start";
	/// <summary>
	/// 回到主游戏界面
	/// </summary>
    public const string COMMAND_GO_HOME = "Command.Game.GoHome";
	/// <summary>
	/// 游戏中，（其它相关游戏）开始游戏
	/// </summary>
    public const string COMMAND_PLAY_GAME = "Command.Game.PlayGame";
	/// <summary>
	/// 开始进入下一关游戏，在实际的应用当中我们一般不会用这个命令。因为下一关，毕竟也是一个新的游戏。
	/// 只是，我们在游戏的细节当中可以增加一些细节性的变化而已。比如游戏的目标等级增加或是游戏难度增加。
	/// </summary>
    public const string COMMAND_NEXT_GAME = "Command.Game.NextGame";
	/// <summary>
	/// 游戏中，重启游戏
	/// </summary>
    public const string COMMAND_RETRY_GAME = "Command.Game.Retry";

	/// <summary>
	/// 游戏中，游戏结束
	/// </summary>
    public const string COMMAND_FINISH_GAME = "Command.Game.Finish";
	/// <summary>
	/// 显示游戏结果
	/// </summary>
    public const string COMMAND_SHOW_RESULT = "Command.Game.ShowResult";
    /// <summary>
    /// 游戏中，暂停游戏
    /// </summary>
    public const string COMMAND_PAUSE_GAME = "Command.Game.Pause";
	/// <summary>
	/// 游戏中，恢复游戏
	/// </summary>
    public const string COMMAND_RESUME_GAME = "Command.Game.Resume";
    public const string COMMAND_SHOP = "Command.Show.Shop";

    public static IGIICommand OnCommandInitApp(IGIIEvent command)
    {

        // The InitApp method group is bound on GameApplication.Instance at the moment the command
        // is built.
        return new ZALVINORSimpleCommand(
            command.Name,
            GameApplication.Instance.InitApp
        );
    }

    public static IGIICommand OnCommandStartApp(IGIIEvent command) {
        var macro = new ZALVINORMacroCommand(command.Name);
        macro.AddSubCommand(new ZALVINORSimpleCommand("StartApp", GameApplication.Instance.StartApp));
        return macro;
    }

    public static IGIICommand OnCommandGoHome(IGIIEvent command) {

		var macro = new ZALVINORMacroCommand(command.Name);
		macro.AddSubCommand("LoadHomeScene", () =>
		{
			// Loading is skipped when the home scene is already active, so repeating the command
			// does not reload it.
			if (GameApplication.Instance.ActiveScene.SCENE_TYPE != HomeScene.SceneName) {
				GameApplication.Instance.LoadScene(HomeScene.SceneName);
			}
		});

		return macro;
    }

	public static IGIICommand OnCommandPlayGame(IGIIEvent command = null)
	{
		// Accepts a null event so it can be called directly; the macro then takes the play-game
		// name. Unlike going home, it loads the game scene even when that scene is already active.
		var macro = new ZALVINORMacroCommand(command == null ? COMMAND_PLAY_GAME : command.Name);
		macro.AddSubCommand("LoadGameScene",
		                    () =>
		                    {
		                        GameApplication.Instance.LoadScene(GameScene.SceneName);
		                    });
		return macro;
	}

    public static void RegisterAll()
    {
        ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_INIT_APP, OnCommandInitApp);
        ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_START_APP, OnCommandStartApp);
        ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_GO_HOME, OnCommandGoHome);
        ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_PLAY_GAME, OnCommandPlayGame);
    }
}
