/*
 * Builds command objects that close the front main UI or show a chosen main UI, and registers both
 * factories with the control center under their command names. Showing a UI yields a command named
 * SHOW_MAIN_UI followed by the UI type, and its closure is that UI's SHOW_READY event name.
 */
using UnityEngine;


public static class UICommands {

    public const string CLOSE_CURRENT_MAIN_UI = "UICommand.Close.Current.MainUI";
    public const string SHOW_MAIN_UI = "UICommand.Show.MainUI";

    /// <summary>
    /// 現在表示しているMainUI（表示の一番前面のUI）を非表示状態にするコマンド
    /// </summary>
    /// <returns></returns>
    public static IGIICommand OnCloseCurrentUICommand( IGIIEvent cmdData = null)
    {
        return new ZALVINORSimpleCommand(CLOSE_CURRENT_MAIN_UI)
        {
            Execution = () => 
            {
                if (cmdData == null || cmdData.Body == null)
                    return;
            }
        };
    }

    /// <summary>
    /// MainUI（今表示されている一番前面のUI）を非表示にして、引数の表示したいUIを表示させる
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public static IGIICommand OnShowMainUICommand( string uiType )
    {
        return new ZALVINORSimpleCommand(SHOW_MAIN_UI + "." + uiType)
        {
            Execution = () => 
            {
            
            },
            Closure = UIEvents.Event( uiType , UIEventEnum.SHOW_READY) 
        };
    }

    public static IGIICommand OnShowMainUICommand( IGIIEvent cmdData)
    {
        // Body must hold a string or null; any other type makes the cast throw, and a null cmdData
        // throws before the cast.
        return OnShowMainUICommand( (string)cmdData.Body);
    }

    public static void RegisterAll()
    {
        ZALVINORControlCenter.Instance.RegisterCommand(CLOSE_CURRENT_MAIN_UI, OnCloseCurrentUICommand);
        ZALVINORControlCenter.Instance.RegisterCommand(SHOW_MAIN_UI, OnShowMainUICommand);
    }

    public static void UnregisterAll()
    {

    }
}
