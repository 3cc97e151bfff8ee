/*
 * Keeps one audio manager alive across scene loads with four child AudioSources: two looping
 * background channels, an effect channel and a movement channel. Awake finds the sources by child
 * name and starts both loops. The first channel takes clips directly, while the other channels
 * index bgmList and soundList by enum value, so those lists must follow the order of eBGM and
 * eSound. Volume and mute methods each touch only specific channels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGMmanager : MonoBehaviour
{
    static BGMmanager _instance = null;

    /// <summary>
    /// Caches the instance on first access and falls back to a scene search. If none exists, it
    /// logs and returns null.
    /// </summary>
    public static BGMmanager Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(BGMmanager)) as BGMmanager;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    public List<AudioClip> soundList;
    public List<AudioClip> bgmList;

    public AudioSource BackSound;
    public AudioSource BackSound2;
    public AudioSource EffectSound;
    public AudioSource MoveSound;



    /// <summary>
    /// The first instance claims the static slot, and any later copy destroys its GameObject.
    /// </summary>
    private void Awake()
    {
        if (!_instance)              //싱글톤(다른곳에서 변경 불가)화
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // Child objects must carry these exact names. If one is missing, Find returns null and
        // GetComponent throws.
        BackSound = transform.Find("BackGroundSound").GetComponent<AudioSource>();
        BackSound2 = transform.Find("BackSound2").GetComponent<AudioSource>();
        EffectSound = transform.Find("EffectSound").GetComponent<AudioSource>();
        MoveSound = transform.Find("MoveSound").GetComponent<AudioSource>();
        BackSound.loop = true;
        BackSound.Play();
        BackSound2.loop = true;
        BackSound2.Play();


    }

    /// <summary>
    /// 첫번째 2D 사운드 바꾸기
    /// </summary>
    /// <param name="music"></param>
    public void ChangeBGM(AudioClip music)
    {
        // If a clip with the same name is already playing, the track is not restarted, so repeated
        // calls keep its position.
        if (BackSound.isPlaying && BackSound.clip != null && BackSound.clip.name.Equals(music.name))
        {
            return;
        }
        else
        { //재생
            BackSound.Stop();           //비우기
            BackSound.clip = music;
            BackSound.Play();
        }
    }

    /// <summary>
    ///두번째 2D 사운드 바꾸기
    /// </summary>
    /// <param name="_bgm"></param>
    public void ChangeBGM2(eBGM _bgm)
    {
        BackSound2.Stop();           //비우기

        // Only basic and dead set a volume. Other values keep the previous volume.
        if(_bgm == eBGM.basic)
        {
            BackSound2.volume = 0.2f;
        }
        else if(_bgm == eBGM.dead)
        {
            BackSound2.volume = 0.7f;
        }

        // The enum value is used as the list index.
        BackSound2.clip = bgmList[(int)_bgm];
        BackSound2.Play();
    }

    /// <summary>
    ///두개의 사운드 재생 정지
    /// </summary>
    public void StopAllBGM()
    {
        BackSound.Stop();
        BackSound2.Stop();
    }

    /// <summary>
    ///첫번째 BGM 재생 정지
    /// </summary>
   public void StopBGM1()
    {
        BackSound.Stop();
    }

    /// <summary>
    /// 이펙트 사운드 재생
    /// </summary>
    /// <param name="music"></param>
    public void EffectSoundOneShot(AudioClip music)
    {
        // Stopping first cuts off any one-shot still sounding on this source.
        EffectSound.Stop();
        EffectSound.PlayOneShot(music);
    }

    public void SoundMute(bool isMute)
    {
        // Mutes only the effect channel and the first background channel.
        EffectSound.mute = isMute;
        BackSound.mute = isMute;
    }

    /// <summary>
    /// 옵션 음량 조절
    /// </summary>
    /// <param name="value">size</param>
    public void MasterVolumeChange(float value)
    {
        // Leaves BackSound2 and MoveSound at their own levels.
        BackSound.volume = value;
        EffectSound.volume = value;
    }

    public void BGMvolumeChange(float value)
    {
        BackSound.volume = value;
    }

    public void EffectVolumeChange(float value)
    {
        EffectSound.volume = value;
    }

    /// <summary>
    /// 이동할 때 필요한 사운드
    /// </summary>
    /// <param name="_sound"></param>
    public void PlayMoveSound(eSound _sound)
    {
        // Skips while a movement sound is still playing so footsteps do not stack. Only walk plays
        // anything.
        if (MoveSound.isPlaying)
            return;

        switch (_sound)
        {
            case eSound.walk:
                MoveSound.PlayOneShot(soundList[(int)_sound]);
                break;
        }
    }

    /// <summary>
    /// 이펙트 사운드
    /// </summary>
    /// <param name="_sound"></param>
    public void PlayEffectSound(eSound _sound)
    {
        EffectSoundOneShot(soundList[(int)_sound]);
    }
}
