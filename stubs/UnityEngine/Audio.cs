// Stand-in for the engine's audio (UnityEngine.AudioClip, AudioSource, AudioListener): nothing is heard;
// each clip that starts while audible prints one line, "[audio] name" or "[audio] name (music)" when looping.
namespace UnityEngine
{
    /// <summary>Prints one line to the player's output and flushes it.</summary>
    internal static class SdkLog
    {
        internal static void Line(string s) { Engine.Out.WriteLine(s); Engine.Out.Flush(); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>Stand-in only: a blank clip with a name.</summary>
        public static AudioClip Create(string name, float length = 0) => new AudioClip { name = name, length = length };
    }

    public static class AudioListener
    {
        static AudioListener() { Engine.OnReset += () => { volume = 1; pause = false; }; }
        static float _volume = 1;
        /// <summary>Turning the volume up again makes the music that is still playing heard again.</summary>
        public static float volume
        {
            get => _volume;
            set
            {
                bool was = _volume > 0; _volume = value;
                if (!was && value > 0) foreach (var s in Engine.FindAll<AudioSource>()) if (s.loop && s.isPlaying) s.Announce(s.clip, true);
            }
        }
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop, m_Mute;
        [SerializeField] float m_Volume = 1;
        bool _playing, _paused;
        float _end; // unscaled time a non-looping clip ends (time left while paused)

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => _playing && !_paused && m_Clip != null && (m_Loop || Time.unscaledTime < _end);

        public void Play()
        {
            if (m_Clip == null || !isActiveAndEnabled) return;
            _playing = true; _paused = false; _end = Time.unscaledTime + m_Clip.length;
            Announce(m_Clip, m_Loop);
        }
        public void Stop() { _playing = _paused = false; }
        public void Pause() { if (isPlaying) { _paused = true; _end -= Time.unscaledTime; } }
        public void UnPause() { if (_paused) { _paused = false; _end += Time.unscaledTime; } }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { if (clip != null && isActiveAndEnabled) Announce(clip, false); }

        internal void Announce(AudioClip c, bool music)
        {
            if (AudioListener.volume > 0 && !AudioListener.pause && !m_Mute) SdkLog.Line($"[audio] {c.name}" + (music ? " (music)" : ""));
        }
    }
}
