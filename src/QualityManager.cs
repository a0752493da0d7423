/*
 * Holds the rendering quality level the app starts with.
 */
public enum QualityLevel
{
    LOW,
}

public class QualityManager : ISingleton
{
    public static QualityManager Instance { get { return Singleton<QualityManager>.Instance; } }

    public QualityLevel CurrentQualityLevel { get; set; }

    public bool Init()
    {
        return true;
    }
}
