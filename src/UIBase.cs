/*
 * Base of every UI window. Awake binds the child controls (the static lookups first, then the
 * listeners); while enabled the window observes its events and refreshes its data each time it is
 * shown. Show activates the window and announces it as ready; Hide deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBase : MonoBehaviour, IGIIEventObserver, IGIIEventObserverEx
{
    public const string UNKNOWN_TYPE = "UI_UNKNOWN";

    public string _UIType = string.Empty;

    protected virtual void Awake()
    {
        StaticBindUIComponents();
        BindUIComponents();
    }

    protected virtual void OnEnable()
    {
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(this);
        UpdateData();
    }

    protected virtual void OnDisable()
    {
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);
    }

    public virtual void StaticBindUIComponents()
    {
    }

    protected virtual void BindUIComponents()
    {
    }

    protected virtual void UpdateData()
    {
    }

    protected virtual void onShowReady()
    {
    }

    protected virtual void onHideReady()
    {
    }

    public void Show(bool animated, System.Action onOpen = null)
    {
        gameObject.SetActive(true);
        onShowReady();
        ZALVINORControlCenter.Instance.FireEvent(UIEvents.Event(_UIType, UIEventEnum.SHOW_READY), this);
        if (onOpen != null)
        {
            onOpen();
        }
    }

    public void Hide(bool animated, System.Action onClose = null)
    {
        onHideReady();
        gameObject.SetActive(false);
        if (onClose != null)
        {
            onClose();
        }
    }

    protected void bindCloseButton(Button closeButton, SoundEnum sound = SoundEnum.NONE)
    {
        UIUtils.BindButtonEvent(closeButton, () => UIUtils.ClosePopWindow(this), sound);
    }

    #region General Event Handling
    private IList<string> _interestedEvents;

    protected void initEventList()
    {
        if (null == _interestedEvents)
        {
            _interestedEvents = new List<string>();
            addEventsToList();
        }
    }

    protected virtual void addEventsToList()
    {
    }

    protected void addInterestedEvent(string eventName)
    {
        _interestedEvents.Add(eventName);
    }

    public virtual bool OnEvent(IGIIEvent zalvinorEvent)
    {
        return true;
    }

    public virtual IList<string> InterestedEvents
    {
        get
        {
            initEventList();
            return _interestedEvents;
        }
    }
    #endregion
}
