using GA.Framework;

/// <summary>
/// 游戏玩法的相关行为控制
/// 同时，这些控制也会政府我们在 MVC 当中 C 的角色。
/// </summary>
public static class GamePlayCommands
{
	/// <summary>
	/// 进入游戏的相关逻辑处理
	/// </summary>
	public const string COMMAND_START_GAME = "Command.GamePlay.Start";

	public const string COMMAND_NEW_GAME = "Command.GamePlay.NewGame";
	/// <summary>
	/// Command: Pause game play behaviours;
	/// 游戏的暂停相关动作；
	/// </summary>
	public const string COMMAND_GAME_PAUSE = "Command.GamePlay.Pause";
	/// <summary>
	/// Command: Resume game.
	/// 恢复游戏
	/// 
	/// </summary>
	public const string COMMAND_GAME_RESUME = "Command.GamePlay.Resume";
	/// <summary>
	/// Command: Control game, 是否应该允许玩家进行操作。
	/// </summary>
	public const string COMMAND_GAME_ENABLE_CONTROL = "Command.GamePlay.EnableControl";

	public static IGIICommand OnCommandNewGame(IGIIEvent command = null)
	{
		return new ZALVINORSimpleCommand(command == null ? COMMAND_NEW_GAME : command.Name,
		                            () =>
		                            {
		AudioController.Instance.StopMusic();
		});
	}

	/// <summary>
	/// 开始一局新的游戏；这是当与游戏相关的事件发生异常的时候、也是会最先被调用的。
	/// 我们 游戏元素初始化 需要的步骤，我们都会一步一步 的执行。具体的相关动作，我们都会在相应的模块当中处理、自行处理。（隐藏细节）
    /// 
    /// 在这个消息当中，我们会开始一局新的游戏，包括初始一些数据以及一些准备工作。
	/// </summary>
	/// <returns>The command start game.</returns>
	public static IGIICommand OnCommandStartGame(IGIIEvent command = null)
	{
		return new ZALVINORSimpleCommand(
		  command == null ? COMMAND_START_GAME : command.Name,
		  () =>
		{
		}
		);
	}

	/// <summary>
	/// 游戏开始 -> 游戏内容进行中： 游戏暂停
	/// </summary>
	/// <returns>The command pause game.</returns>
	public static IGIICommand OnCommandPauseGame(IGIIEvent command = null)
	{
		return new ZALVINORSimpleCommand(
		  command == null ? COMMAND_GAME_PAUSE : command.Name,
		  () =>
		{
			AudioController.Instance.PauseMusic(true);
		}
		);
	}

	/// <summary>
	/// 游戏暂停 -> 游戏内容进行中： 继续游戏
	/// </summary>
	/// <returns>The command resume game.</returns>
	public static IGIICommand OnCommandResumeGame(IGIIEvent command = null)
	{
		return new ZALVINORSimpleCommand(
			command == null ? COMMAND_GAME_RESUME : command.Name,
			() =>
			{
				AudioController.Instance.PauseMusic(false);
			}
		);
	}

	/// <summary>
	/// On the command enable control.
	/// </summary>
	/// <returns>The command enable control.</returns>
	/// <param name="v">If set to <c>true</c> v.</param>
	public static IGIICommand OnCommandEnableControl(bool v)
	{
		return new ZALVINORSimpleCommand(COMMAND_GAME_ENABLE_CONTROL,
									() =>
									{
									});
	}

	/// <summary>
	/// On the command enable control.
	/// </summary>
	/// <returns>The command enable control.</returns>
	/// <param name="command">Command.</param>
	public static IGIICommand OnCommandEnableControl(IGIIEvent command)
	{
        return new ZALVINORSimpleCommand(command.Name,
                                    () =>
                                    {
                                    });
	}

	public static void RegisterAll()
	{
        ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_NEW_GAME, OnCommandNewGame);
		ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_START_GAME, OnCommandStartGame);
		ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_GAME_PAUSE, OnCommandPauseGame);
		ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_GAME_RESUME, OnCommandResumeGame);
		ZALVINORControlCenter.Instance.RegisterCommand(COMMAND_GAME_ENABLE_CONTROL, OnCommandEnableControl);
	}

	/// <summary>
	/// Unregisters all.
	/// </summary>
	public static void UnregisterAll()
	{
	}
}
