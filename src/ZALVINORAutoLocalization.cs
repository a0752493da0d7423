/*
 * Base of the components that swap a resource to match the system language: at Start the system
 * language is mapped to a LanguageEnum and handed to updateResource.
 */
using UnityEngine;

public class ZALVINORAutoLocalization : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        updateResource(CurrentLanguage);
    }

    public static LanguageEnum CurrentLanguage
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    return LanguageEnum.ENGLISH;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return LanguageEnum.CHINESE;
                default:
                    return LanguageEnum.UNKNOWN;
            }
        }
    }

    protected virtual void updateResource(LanguageEnum lan)
    {
    }
}
