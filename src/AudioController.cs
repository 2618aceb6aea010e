/*
 * Plays music and sound effects through two AudioSources added to one object that is kept across
 * scene loads. The music setting is held in bgmVolume and multiplied by each BGMPlay volume. The
 * effect setting lives on the effect source itself. Both settings start from PlayerPrefs with a
 * default of 1 and are written back only by the Save methods.
 */
using UnityEngine;

/// <summary>
/// 背景音乐与音效，各用一个 AudioSource；音量设置存于 PlayerPrefs
/// </summary>
public class AudioController : SingleTonBase<AudioController>
{
    private AudioSource bgm;
    private AudioSource sound;
    private float bgmVolume;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        bgm = gameObject.AddComponent<AudioSource>();
        sound = gameObject.AddComponent<AudioSource>();
        bgmVolume = PlayerPrefs.GetFloat(Constant.BGMVolume, 1f);
        sound.volume = PlayerPrefs.GetFloat(Constant.SoundEffectVolume, 1f);
    }

    public void BGMPlay(string path, float volume = 1f, bool loop = true)
    {
        bgm.clip = Resources.Load<AudioClip>(path);
        bgm.volume = volume * bgmVolume;
        bgm.loop = loop;
        bgm.Play();
    }

    public void SoundPlay(string path, float volume = 1f)
    {
        sound.PlayOneShot(Resources.Load<AudioClip>(path), volume);
    }

    public void BGMPause()
    {
        bgm.Pause();
    }

    public void BGMReplay()
    {
        bgm.UnPause();
    }

    public void BGMStop()
    {
        bgm.Stop();
    }

    public void BGMSetVolume(float volume)
    {
        bgmVolume = volume;
        // Sets the source to the raw setting, without the factor the last BGMPlay used. For
        // example, BGMPlay(path, 0.5) at setting 1 plays at 0.5, and BGMSetVolume(0.8) then plays
        // at 0.8, not 0.4.
        bgm.volume = volume;
    }

    public void SoundEffectSetVolume(float volume)
    {
        sound.volume = volume;
    }

    public float GetBGMVolume()
    {
        return bgmVolume;
    }

    public float GetSoundEffectVolume()
    {
        return sound.volume;
    }

    public void SaveBGMVolume()
    {
        PlayerPrefs.SetFloat(Constant.BGMVolume, bgmVolume);
    }

    public void SaveSoundEffectVolume()
    {
        PlayerPrefs.SetFloat(Constant.SoundEffectVolume, sound.volume);
    }
}
