/*
 * Sets an Image's sprite from a per-language list that starts with English and Chinese entries,
 * and Awake falls back to the Image on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LocalizationSpriteConfig : LocalizationResourceConfig<Sprite>
{
    public LocalizationSpriteConfig(LanguageEnum lan, Sprite res = null)
        : base(lan, res)
    { }
}

public class ZALVINORAutoLocalizationImage : ZALVINORAutoLocalization
{
    public Image _image;

    [SerializeField]
    public LocalizationSpriteConfig[] _localizedTextures = new LocalizationSpriteConfig[] {
        new LocalizationSpriteConfig(LanguageEnum.ENGLISH),
        new LocalizationSpriteConfig(LanguageEnum.CHINESE),
    };


    public override void Awake()
    {
        base.Awake();

        if (_image == null)
        {
            _image = GetComponent<Image>();
        }
    }

    protected override void updateResource(LanguageEnum lan)
    {
        base.updateResource(lan);

        if (_image == null)
        {
            return;
        }

        // UNKNOWN returns early, so the image keeps whatever sprite it has.
        if (lan == LanguageEnum.UNKNOWN)
        {
            return;
        }

        if (_localizedTextures == null)
        {
            return;
        }

        Sprite sprite = null;
        // The first entry with a matching language wins even if its sprite is empty. With no match
        // or an empty sprite, the image keeps its current sprite.
        foreach (var t in _localizedTextures)
        {
            if (t.Language == lan)
            {
                sprite = t.Resource;
                break;
            }
        }

        if (sprite != null)
        {
            _image.sprite = sprite;
        }
    }
}
