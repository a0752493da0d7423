/*
 * Opens and closes UIBase pop windows and attaches listeners to Unity UI buttons, toggles and
 * sliders. A listener either calls a handler or fires a named event through the event center,
 * optionally after playing a sound. A null control is logged as a warning and skipped instead of
 * throwing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class UIUtils
{
	///<Summary>
	/// Open a Pop window
	///</Summary>
	public static UIBase OpenPopWindow(ref UIBase ui, UIBase prefab = null, System.Action onOpen = null)
	{
		if( ui == null )
		{
			if( prefab != null )
			{
				ui = GameObject.Instantiate<UIBase>(prefab);
			}
			else
			{
				Debug.LogWarning("!! [OpenPopWindow] failed: prefab is null");
				return null;
			}
		}

		OpenPopWindow(ui, onOpen);

		return ui;
	}

	/// <summary>
	/// Returns false for a null window, and true once Show has been called.
	/// </summary>
	public static bool OpenPopWindow(UIBase ui, System.Action onOpenAction = null)
	{
		if( ui == null ) return false;

		ui.Show(true, onOpenAction);
		return true;
	}

	///<Summary>
	/// Close a Pop window
	///</Summary>
	public static bool ClosePopWindow(UIBase ui, System.Action onCloseAction = null)
	{
		if( ui == null ) return false;

		ui.Hide(true, onCloseAction);
		return true;
	}

	///<Summary>
	/// Bind Button with event handler
	///</Summary>
	public static void BindButtonEvent(
		Button sourceButton,
	    UnityAction buttonEventHandler,
		SoundEnum sound = SoundEnum.NONE
	)
	{
		if( sourceButton == null )
		{
			Debug.LogWarningFormat("Can't bind event for null button : {0}", sourceButton);
			return;
		}

	    // The sound is chosen at bind time and plays before the handler; SoundEnum.NONE means no
	    // sound.
	    sourceButton.onClick.AddListener(() => {

			if( sound != SoundEnum.NONE )
			{
				AudioController.Instance.PlaySound(sound);
			}

	    	buttonEventHandler();
	    });
	}

	///<Summary>
	/// Bind Button with fire event
	///</Summary>
	public static void BindButtonWithEvent(
		Button sourceButton,
	    string eventName,
		SoundEnum sound = SoundEnum.NONE
	)
	{
		if( sourceButton == null )
		{
			Debug.LogWarningFormat("Can't bind event for null button : {0}", sourceButton);
			return;
		}

	    // Fires the event with no payload, so listeners get only its name.
	    sourceButton.onClick.AddListener(() => {

			if( sound != SoundEnum.NONE )
			{
				AudioController.Instance.PlaySound(sound);
			}

	    	ZALVINORControlCenter.Instance.FireEvent(eventName);
	    });
	}

	///<Summary>
	/// Bind Toggle with event handler
	///</Summary>
	public static void BindToggleEvent(
		Toggle source,
	    UnityAction<bool> toggleEventHandler,
		SoundEnum sound = SoundEnum.NONE
	)
	{
		if( source == null )
		{
			Debug.LogWarningFormat("Can't bind event for null UI component : {0}", source);
			return;
		}

		source.onValueChanged.AddListener( (bool v) => { 

			if( sound != SoundEnum.NONE )
			{
				AudioController.Instance.PlaySound(sound);
			}

			toggleEventHandler(v); 
		});
	}

	///<Summary>
	/// Bind Toggle with fire event
	///</Summary>
	public static void BindToggleWithEvent(
		Toggle source,
	    string eventName,
		SoundEnum sound = SoundEnum.NONE
	)
	{
		if( source == null )
		{
			Debug.LogWarningFormat("Can't bind event for null UI component : {0}", source);
			return;
		}

		// Unlike the button version, this passes the toggle's new value along as the event
		// payload.
		source.onValueChanged.AddListener( (bool toggleValue) => { 

			if( sound != SoundEnum.NONE )
			{
				AudioController.Instance.PlaySound(sound);
			}

			ZALVINORControlCenter.Instance.FireEvent(eventName, toggleValue); 
		});
	}

	/// <summary>
	/// No sound option here; the handler is added to the slider directly.
	/// </summary>
	public static void BindSliderEvent(
		Slider source,
	    UnityAction<float> eventHandler
	)
	{
		if( source == null )
		{
			Debug.LogWarningFormat("Can't bind event for null UI component : {0}", source);
			return;
		}

		source.onValueChanged.AddListener(eventHandler);
	}
}
