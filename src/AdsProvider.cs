/*
 * Base ad provider whose defaults show nothing and report no ad ready, so a subclass overrides
 * only the formats it serves.
 */
using UnityEngine;

public abstract class AdsProvider : IAdsProvider
{
	private bool _inited = false;
	protected System.Action<bool> _videoShowAction = null;

	protected AdsProvider() { }

	public virtual void Init()
	{
		if( _inited == true ) return;

		_inited = true;
	}

	public virtual void ShowBanner()
	{
	}

	public virtual void RemoveBanner() 
	{
	}

	public virtual bool IsInterstitialReady()
	{
		return false;
	}

	public virtual void LoadInterstitial()
	{
	}

	public virtual void ShowInterstitial()
	{
	}

	public virtual bool IsVideoReady()
	{
		return false;
	}

	public virtual void LoadVideoAds()
	{
	}

	public virtual void ShowVideoAds(System.Action<bool> showAction)
	{
		// Kept so that a subclass can report the video result later.
		_videoShowAction = showAction;
	}
}
