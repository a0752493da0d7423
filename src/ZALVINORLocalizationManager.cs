/*
 * Holds a default language, the supported languages and the string entries. GetString always
 * returns an empty string for any key and language.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVINORLocalizationManager : MonoBehaviour
{
    public SystemLanguage _DefaultLanguage;
    public List<SystemLanguage> _SupportLanguages;

    public List<ZALVINORLocalizationConfig.StringResource> _Strings;

    public string GetString(string languageKey, SystemLanguage language)
    {
        return string.Empty;
    }
}
