/*
 * Singleton front for gameplay recording that forwards every call to an EveryplayHelper made in
 * the constructor. Init only satisfies the singleton contract; InitService is what configures the
 * SDK. On top of the forwarding it adds two length presets and builds the share metadata from a
 * score.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayService : ISingleton, IReplayService 
{
    private const string GAME_NAME = "影子来了|ShadowRunner";

    /// <summary>
    /// Lengths in seconds: 30 by default, and 1200 (20 minutes) for the unlimited preset.
    /// </summary>
    private const int DEFAULT_LENGTH  = 30;
    private const int UNLIMIT_LENGTH  = 1200;

    IReplayService _service = null;

    public ReplayService()
    {
        _service = new EveryplayHelper();
    }

    public static ReplayService Instance
    {
        get
        {
            return Singleton<ReplayService>.Instance;
        }
    }

    /// <summary>
    /// Does not touch the SDK.
    /// </summary>
    public bool Init()
    {
        return true;
    }

    public void InitService()
    {
        _service.Init();
    }

    /// <summary>
    /// Starts only when the service reports ready; otherwise nothing happens and nothing is
    /// returned, so a caller that needs to know checks IsRecording afterwards.
    /// </summary>
    public void StartRecord()
    {
        if( _service.IsReady )
        {
            _service.StartRecord();
        }
    }

    public void StopRecord()
    {
        _service.StopRecord();
    }

    public void PauseRecord()
    {
        _service.PauseRecord();
    }

    public void ResumeRecord()
    {
        _service.ResumeRecord();
    }

    public void Preview()
    {
        _service.Preview();
    }

    public void Discard()
    {
        _service.Discard();
    }

    public void Share()
    {
        _service.Share();
    }

    public void SetThumbnailTargetTexture(Texture2D thumbnail)
    {
        _service.SetThumbnailTargetTexture(thumbnail);
    }

    public void TakeThumbnail(System.Action<Texture2D, bool> onThumbnailReady)
    {
        Debug.Log("Take Thumbnail");
        _service.TakeThumbnail(onThumbnailReady);
    }

    public void SetMetadata(Dictionary<string, object> meta)
    {
        _service.SetMetadata(meta);
    }

    public void SetMaxLengthSeconds(int seconds)
    {
        _service.SetMaxLengthSeconds(seconds);
    }

    public void SetDefaultLength()
    {
        SetMaxLengthSeconds(DEFAULT_LENGTH);
    }

    public void SetUnlimitedLength()
    {
        SetMaxLengthSeconds(UNLIMIT_LENGTH);
    }

    /// <summary>
    /// Replaces the metadata with the game name, the score, today's date in the current culture's
    /// short format and a new-record prefix. For example, score 120 with newRecord true sets
    /// newrecord to "My New Record: "; without a new record it is an empty string.
    /// </summary>
    public void SetTitle(int score, bool newRecord)
    {
        var data = new Dictionary<string, object>();
        data["gamename"]   =  GAME_NAME;
        data["score"]      = score;

        data["date"]      = System.DateTime.Now.ToShortDateString();

        data["newrecord"]  = newRecord ? "My New Record: " : string.Empty;

        Debug.LogFormat("Replay: date = {0}", System.DateTime.Now.ToShortDateString());

        SetMetadata(data);
    }

    public bool IsSupported
    {
        get
        {
            return _service.IsSupported;
        }
    }

    public bool IsReady
    {
        get
        {
            return _service.IsReady;
        }
    }

    public bool IsRecording
    {
        get
        {
            return _service.IsRecording;
        }
    }

    public bool IsPaused
    {
        get
        {
            return _service.IsPaused;
        }
    }
    
    public void ShowService()
    {
        _service.ShowService();   
    }
}
