/// <summary>
/// Serializable records mirror a tile map layer and its key-value properties, with fixed layer
/// names; a helper renders seconds as hours, minutes and seconds.
/// </summary>
[System.Serializable]
public class TiledProperty
{
    public string key;
    public string value;
}

[System.Serializable]
public class TiledLayer
{
    public const string NAME_TERRAIN = "00-terrain";
    public const string NAME_PARTS = "01-props";
    public const string NAME_BUILDING = "02-building";
    public const string NAME_UNITS = "03-units";
    public const string NAME_MARKS = "04-marks";

    public int[] data;
    public int height;
    public string name;
    public int opacity;
    public string type;
    public bool visible;
    public int width;
    public int x;
    public int y;
    public TiledProperty[] properties;
}

public static class TimeTools
{
    public static string FormatTimeHHMMSS(float time)
    {
        // Truncates toward zero, so 3725.9 becomes 3725 and gives 01:02:05; hours are not wrapped
        // at 24, so 90000 gives 25:00:00.
        var _time = (int)time;
        var h = _time / 3600;
        var m = _time % 3600 / 60;
        var s = _time % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);

    }
}
