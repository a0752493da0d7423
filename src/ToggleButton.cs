/*
 * Makes a toggle show its on or off look by swapping which sprite set the button uses, and pins
 * the image to that set's highlighted sprite each time the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ハイライト時のスプライト表示を利用したトグルボタン
///
/// </summary>
public class ToggleButton : Toggle
{
    [SerializeField]
    public SpriteState _OnState;
    [SerializeField]
    public SpriteState _OffState;

    protected override void OnEnable()
    {
        base.OnEnable();

        //  transition: Highlighted を利用
        transition = Transition.SpriteSwap;
        toggleTransition = ToggleTransition.None;

        //  ElementにわかりやすくセットしてもらいたいためEnableで設定する
        //  OffもOn状態と同じタイミングをコールして表示ステートにしておく
        updateOnState(isOn);

        //  イベント登録する
        onValueChanged.RemoveListener(updateOnState);
        onValueChanged.AddListener(updateOnState);
    }
    /// <summary>
    /// 表示ステートを画像スワップで更新
    /// </summary>
    /// <param name="v"></param>
    void updateOnState(bool v)
    {
        // The target graphic must be an Image, because image is read from it.
        spriteState = v ? _OnState : _OffState;
        //  ハイライトスプライトを無理やり表示したいステートにセットする
        image.sprite = spriteState.highlightedSprite;
    }
}
