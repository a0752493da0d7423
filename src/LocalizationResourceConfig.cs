/// <summary>
/// Pairs one language with a resource of any type; the resource defaults to that type's default
/// value.
/// </summary>
[System.Serializable]
public class LocalizationResourceConfig<RESOURCE_TYPE>
{
    public LanguageEnum Language;
    public RESOURCE_TYPE Resource;

    public LocalizationResourceConfig(LanguageEnum lan, RESOURCE_TYPE res = default(RESOURCE_TYPE))
    {
        Language = lan;
        Resource = res;
    }
}
