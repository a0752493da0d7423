/*
 * Extends the standard button so that onPressed listeners hear true when the pointer goes down,
 * true again on every frame while it is held, and false once it is released. Update reads the
 * pressed flag that the pointer callbacks set, so the held state is reported with no other input
 * handling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

/// <summary>
/// 移動ボタン（ナビゲートボタン）
/// 押している間に継続して通知するボタン
/// 
/// 親クラスの [Button]の OnPointerDownで引っかけるとつながった状態で通知が続く。 
/// OnPointerDown する必要がないように移動ボタンからの操作を検知できるようにしたかった。
/// 一番簡単な方法はおそらく [ScrollRect]を継承（21. UI - ScrollRectを継承、ドラッグで親にイベントを転送する方法もままある）
/// こちらは [Button]を継承しつつボタンを押し続けているかの状態をフラグ管理で継続管理する
/// </summary>
public class NavigateButton : Button
{
    bool _isPressed = false;

    public event Action<bool> onPressed;
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        _isPressed = false;
        if (onPressed != null)
            onPressed(_isPressed);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        _isPressed = true;
        if (onPressed != null)
            onPressed(_isPressed);
    }

    /// <summary>
    /// Runs every frame, but sends nothing when there are no subscribers or the button is not held.
    /// </summary>
    void Update()
    {
        if (_isPressed && onPressed != null)
        {
            onPressed(_isPressed);
        }
    }

}
