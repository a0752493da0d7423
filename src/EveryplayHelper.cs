/*
 * Implements IReplayService by forwarding each call straight to the static Everyplay API.
 * Thumbnails take two steps: TakeThumbnail stores the callback and asks Everyplay for one. Later,
 * onTakeThumbnailReady, subscribed in Init, hands over the texture and clears the callback.
 */
using UnityEngine;
using System.Collections.Generic;


public class EveryplayHelper : IReplayService
{
	private System.Action<Texture2D, bool> _onThumbnailReadyAction = null; 

	#region IReplayService Implementation
	public bool Init()
	{
		Debug.Log("Everyplay helper inited");

		// Marks the device as not low on memory and turns recording off on single-core devices.
		Everyplay.SetLowMemoryDevice(false);
		Everyplay.SetDisableSingleCoreDevices(true);
		Everyplay.ThumbnailReady += onTakeThumbnailReady;
		return true;
	}

	public void StartRecord()
	{
		Everyplay.StartRecording();
	}

	public void StopRecord()
	{
		Everyplay.StopRecording();
	}

	public void PauseRecord()
	{
		Everyplay.PauseRecording();
	}

	public void ResumeRecord()
	{
		Everyplay.ResumeRecording();
	}

	public void Preview()
	{
		Everyplay.PlayLastRecording();
	}

	public void Share()
	{
		Everyplay.ShowSharingModal();
	}

	public void SetMetadata(Dictionary<string, object> meta)
	{
		Everyplay.SetMetadata(meta);
	}

	public void SetMaxLengthSeconds(int seconds)
	{
		Everyplay.SetMaxRecordingSecondsLength(seconds);
	}

	public void Discard()
	{
	}

	public bool IsSupported
	{
		get
		{
			return Everyplay.IsRecordingSupported();
		}
	}

	public bool IsReady
	{
		get
		{
			return Everyplay.IsReadyForRecording();
		}
	}

	public bool IsRecording
	{
		get
		{
			return Everyplay.IsRecording();
		}
	}

	public bool IsPaused
	{
		get
		{
			return Everyplay.IsPaused();
		}
	}

	public void ShowService()
	{
		Everyplay.Show();
	}

	/// <summary>
	/// The callback is cleared after one use, so a later ready notice without a new request does
	/// nothing.
	/// </summary>
	private void onTakeThumbnailReady(Texture2D texture, bool portrait)
	{
		Debug.Log("TakeThumbnail ready");
		if( _onThumbnailReadyAction != null )
		{
			_onThumbnailReadyAction(texture, portrait);
			_onThumbnailReadyAction = null;
		}
	}

	public void SetThumbnailTargetTexture( Texture2D thumbnail )
	{
		Everyplay.SetThumbnailTargetTexture(thumbnail);
	}

	public void TakeThumbnail(System.Action<Texture2D, bool> onReadyAction)
	{
		// A second request made before the first is ready replaces the first callback.
		_onThumbnailReadyAction = onReadyAction;
		Everyplay.TakeThumbnail();
	}
	#endregion
}
