/*
 * Swaps a button's normal, pressed and disabled sprites to match a language, using per-language
 * sprite sets that start with English and Chinese entries. Awake falls back to the Button on the
 * same object. Each updateResource call takes the first set whose language matches.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonSprites
{
    public Sprite NormalSprite;
    public Sprite PressedSprite;
    public Sprite DisabledSprite;

    public ButtonSprites()
    {
        NormalSprite = null;
        PressedSprite = null;
        DisabledSprite = null;
    }
}

[System.Serializable]
public class LocalizationButtonConfig : LocalizationResourceConfig<ButtonSprites>
{
    /// <summary>
    /// Passes null as the sprite set, and an entry whose set stays null leaves the button untouched
    /// in updateResource.
    /// </summary>
    public LocalizationButtonConfig(LanguageEnum lan)
        : base(lan, null)
    { }
}

public class ZALVINORAutoLocalizationButton : ZALVINORAutoLocalization
{
    public Button _button;

    [SerializeField]
    public LocalizationButtonConfig[] _localizedTextures = new LocalizationButtonConfig[] {
        new LocalizationButtonConfig(LanguageEnum.ENGLISH),
        new LocalizationButtonConfig(LanguageEnum.CHINESE),
    };

    public override void Awake()
    {
        base.Awake();

        if (_button == null)
        {
            _button = GetComponent<Button>();
        }
    }

    protected override void updateResource(LanguageEnum lan)
    {
        base.updateResource(lan);

        if (_button == null)
        {
            return;
        }

        if (lan == LanguageEnum.UNKNOWN)
        {
            return;
        }

        if (_localizedTextures == null)
        {
            return;
        }

        ButtonSprites sprites = null;
        foreach (var t in _localizedTextures)
        {
            if (t.Language == lan)
            {
                sprites = t.Resource;
                break;
            }
        }

        if (sprites != null)
        {
            if (sprites.NormalSprite != null)
            {
                _button.image.sprite = sprites.NormalSprite;
            }

            // A fresh SpriteState replaces the whole old one. A null pressed or disabled sprite
            // here clears any earlier one instead of keeping it, and the highlighted and selected
            // sprites are cleared too.
            SpriteState spriteState = new SpriteState();
            if (sprites.PressedSprite != null)
            {
                spriteState.pressedSprite = sprites.PressedSprite;
            }
            if (sprites.DisabledSprite != null)
            {
                spriteState.disabledSprite = sprites.DisabledSprite;
            }
            _button.spriteState = spriteState;
        }
    }
}
