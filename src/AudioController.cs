/*
 * Scene singleton that plays sounds and music by enum through two audio sources, looking each clip
 * up by the enum member's name. It keeps itself across scene loads and remembers the music playing.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance { get { return SingletonMonoBehaviour<AudioController>.Instance; } }

    public AudioSource _SoundSource;
    public AudioSource _MusicSource;

    public AudioClip[] _Sounds;
    public AudioClip[] _Musics;

    public MusicEnum CurrentBGM { get; private set; }

    void Awake()
    {
        SingletonMonoBehaviour<AudioController>.DestroyExtraObjects(this);
    }

    private AudioClip findClip(AudioClip[] clips, string clipName)
    {
        foreach (var clip in clips)
        {
            if (clip != null && clip.name == clipName)
            {
                return clip;
            }
        }
        Debug.LogWarningFormat("!! Audio clip [{0}] not found !!", clipName);
        return null;
    }

    public void PlaySound(SoundEnum sound)
    {
        var clip = findClip(_Sounds, sound.ToString());
        if (clip != null)
        {
            _SoundSource.PlayOneShot(clip);
        }
    }

    public void PlayMusic(MusicEnum music, bool loop, float volume = 1)
    {
        CurrentBGM = music;
        _MusicSource.clip = findClip(_Musics, music.ToString());
        _MusicSource.loop = loop;
        _MusicSource.volume = volume;
        _MusicSource.Play();
    }

    public void PauseMusic(bool pause)
    {
        if (pause)
        {
            _MusicSource.Pause();
        }
        else
        {
            _MusicSource.UnPause();
        }
    }

    public void StopMusic()
    {
        _MusicSource.Stop();
        CurrentBGM = MusicEnum.NULL;
    }
}
