// Stand-in for the Everyplay replay SDK (global static class Everyplay): recording is always supported
// and ready; it keeps recording/paused state, the max length and the metadata; prints "[replay] …" per call.
// A thumbnail is handed at once to ThumbnailReady: the target texture, or a blank one of the screen's size.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Everyplay
{
    static bool _recording, _paused;
    static int _maxSeconds;
    static Texture2D _thumbnailTarget;
    static readonly Dictionary<string, object> _metadata = new Dictionary<string, object>();
    static Everyplay() { Engine.OnReset += () => { _recording = _paused = false; _maxSeconds = 0; _metadata.Clear(); _thumbnailTarget = null; ThumbnailReady = null; }; }

    /// <summary>Raised with the thumbnail texture and whether the screen is portrait.</summary>
    public static event Action<Texture2D, bool> ThumbnailReady;
    static void Say(string s) => SdkLog.Line("[replay] " + s);

    /// <summary>Stand-in only: the last maximum recording length set, in seconds (0 = none).</summary>
    public static int MaxRecordingSeconds => _maxSeconds;
    /// <summary>Stand-in only: the metadata set so far (later calls merge into it).</summary>
    public static IReadOnlyDictionary<string, object> Metadata => _metadata;

    public static bool IsRecordingSupported() => true;
    public static bool IsReadyForRecording() => true;
    public static bool IsRecording() => _recording;
    public static bool IsPaused() => _paused;

    public static void SetLowMemoryDevice(bool state) => Say($"low memory device {state}");
    public static void SetDisableSingleCoreDevices(bool state) => Say($"disable single core devices {state}");
    public static void StartRecording() { _recording = true; _paused = false; Say("start recording"); }
    public static void StopRecording() { _recording = _paused = false; Say("stop recording"); }
    public static void PauseRecording() { _paused = _recording; Say("pause recording"); }
    public static void ResumeRecording() { _paused = false; Say("resume recording"); }
    public static void PlayLastRecording() => Say("play last recording");
    public static void ShowSharingModal() => Say("show sharing");
    public static void Show() => Say("show");
    public static void SetMetadata(Dictionary<string, object> data)
    {
        foreach (var p in data) _metadata[p.Key] = p.Value;
        Say("metadata " + string.Join(", ", data.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }
    public static void SetMaxRecordingSecondsLength(int seconds) { _maxSeconds = seconds; Say($"max length {seconds}"); }
    public static void SetThumbnailTargetTexture(Texture2D texture) { _thumbnailTarget = texture; Say($"thumbnail target {texture?.width}x{texture?.height}"); }
    public static void TakeThumbnail()
    {
        Say("take thumbnail");
        ThumbnailReady?.Invoke(_thumbnailTarget ?? new Texture2D(Screen.width, Screen.height), Screen.height > Screen.width);
    }
}
