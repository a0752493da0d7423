/*
 * What a gameplay recording service offers: recording control, preview, sharing and metadata.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init returns its outcome as a bool. TakeThumbnail hands back its result through a callback that
/// takes a texture and a bool, not through a return value. The four flags at the end are separate
/// read-only properties.
/// </summary>
public interface IReplayService
{
    bool Init();
    void StartRecord();
    void StopRecord();
    void PauseRecord();
    void ResumeRecord();
    void Preview();
    void Share();
    void Discard();
    void SetMetadata(Dictionary<string, object> meta);
    void SetMaxLengthSeconds(int seconds);
    void SetThumbnailTargetTexture(Texture2D thumbnail);
    void TakeThumbnail(System.Action<Texture2D, bool> onReadyAction);
    void ShowService();
    bool IsSupported { get; }
    bool IsReady { get; }
    bool IsRecording { get; }
    bool IsPaused { get; }
}
