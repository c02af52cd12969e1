/*
 * Plays and stops sound effects through a pool of AudioSource components on the main camera,
 * picking clips by SoundName from the Inspector-filled sound list. Start waits for a main camera,
 * then Init adds five sources; PlaySound takes the first idle one or grows the pool. Sources are
 * found again by matching their current clip, so stop and fade calls act on whichever pooled
 * source last held that clip. While Time.timeScale is 0, entries without IsTimeStopPlay are
 * refused. TimeStopStopSound stops such entries or pauses them into PauseAudio for StopTimeResume
 * to restart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

[System.Serializable]
public class Sound
{
    public SoundName name;
    public AudioClip AudioMusic;
    /// <summary>
    /// Lets the clip start while Time.timeScale is 0 and keeps TimeStopStopSound from touching it.
    /// </summary>
    public bool IsTimeStopPlay;
    /// <summary>
    /// When time stops, a playing source of this clip is paused and kept for StopTimeResume instead
    /// of being stopped.
    /// </summary>
    public bool IsStopTimePauseSound;
}
[SerializeField]
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Pool of sources on the main camera; the shown code adds to it but never removes from it.
    /// </summary>
    List<AudioSource> Audio_Source = new List<AudioSource>();//音频组件

    public List<Sound> sound;
    public DG.Tweening.Tweener tw;

    /// <summary>
    /// Holds the sources paused by TimeStopStopSound; StopTimeResume replays them and then clears
    /// the list.
    /// </summary>
    public List<AudioSource> PauseAudio=new List<AudioSource>();

    private IEnumerator Start()
    {
        // Init needs Camera.main, so this waits frame by frame until a camera tagged MainCamera
        // exists.
        while (Camera.main == null)
            yield return null;
        Init();
    }

    public  void Init()
    {
        for (int i = 0; i < 5; i++)
        {
            Audio_Source.Add(Camera.main.gameObject.AddComponent<AudioSource>());
        }
    }
    public  void PlaySound(SoundName name, bool IsLoop = false)//播放音效
    {
        // Every name passed here must have an entry in sound, since the result of Find is
        // dereferenced directly.
        if (Time.timeScale == 0 && !sound.Find((p) => { return p.name == name; }).IsTimeStopPlay)
        {
            return;
        }
        AudioSource audio = GetAudioSource();
        audio.loop = IsLoop;
        audio.volume = 1;
        audio.clip = GetSound(name);
        audio.Play();
    }
    public  void PlaySound(SoundName name, float value, bool IsLoop = false)//播放音效
    {
        if (Time.timeScale == 0 && !sound.Find((p) => { return p.name == name; }).IsTimeStopPlay)
        {
            return;
        }
        AudioSource audio = GetAudioSource();
        audio.loop = IsLoop;
        // Volume is clamped to 0..1, so 1.4 plays at 1 and -0.2 plays at 0.
        if (value < 0)
            value = 0;
         else  if (value > 1)
            value = 1;
        audio.volume = value;
        audio.clip = GetSound(name);
        audio.Play();
    }

    public IEnumerator  StopAppointSoundAndPlaySound(SoundName cancleSound,SoundName playSound)
    {
        AudioSource audio = GetAppointAudioSource(cancleSound);//通关界面得分时播放的音效
        // The faded source keeps playing at zero volume, so GetAudioSource will not reuse it until
        // it ends. The new sound then starts looped after the one-second wait.
        DOTween.To(() => audio.volume, (p)=> { audio.volume = p; }, 0f, 1f);
        yield return new WaitForSeconds(1);
        PlaySound(playSound, true);
    }

    public AudioClip GetSound(SoundName name)
    {
        return sound.Find((p)=> { return p.name == name; }).AudioMusic;
    }

    public void StopSound(SoundName name,float time)
    {
        AudioSource audio = GetAppointAudioSource(name);
        if (audio!=null)
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time);
    }



    public  bool IsPlaying(SoundName name)
    {
        // Checks every AudioSource on the camera, not only the pool. It answers for the first
        // source holding the clip, even if another source with the same clip is playing.
        AudioSource[] temp = Camera.main.GetComponents<AudioSource>();
        foreach (var item in temp)
        {
            if (item.clip == GetSound(name))
            {
                return item.isPlaying;
            }
        }
        return false;
    }
    /// <summary>
    /// 关闭所有音效
    /// </summary>
    public IEnumerator StopAllSound()
    {
        for (int i = 0; i < Audio_Source.Count; i++)
        {
            // Stops one source per frame, so a pool of five takes five frames.
            if (Audio_Source[i].isPlaying)
            {
                Audio_Source[i].Stop();
            }
            yield return null;
        }
    }
    /// <summary>
    /// DT停止所有音效
    /// </summary>
    public  void DGStopAllSound(float time)
    {
        if (GetAppointAudioSource(SoundName.NewbieGuideBG) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.NewbieGuideBG);
            // SetUpdate(true) makes the fade ignore Time.timeScale, so it completes even while the
            // game is paused.
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_Loop1) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_Loop1);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_Loop2) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_Loop2);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_Loop3) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_Loop3);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.gameover) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.gameover);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.SoulMove) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.SoulMove);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.GradeCount) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.GradeCount);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.CloseAccountBG) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.CloseAccountBG);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_1) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_1);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_2) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_2);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
        if (GetAppointAudioSource(SoundName.background_3) != null)
        {
            AudioSource audio = GetAppointAudioSource(SoundName.background_3);
            DOTween.To(() => audio.volume, (p) => { audio.volume = p; }, 0, time).SetUpdate(true);
        }
    }
    public IEnumerator TimeStopStopSound()
    {
        for (int i = 0; i < sound.Count; i++)
        {
            if (!sound[i].IsTimeStopPlay && GetAppointAudioSource(sound[i].name) != null)
            {
                AudioSource audio = GetAppointAudioSource(sound[i].name);
                // An idle matching source is skipped, so only sounds that are actually playing get
                // stopped or paused.
                if (!audio.isPlaying) continue;
                if (!sound[i].IsStopTimePauseSound)
                {
                    audio.Stop();
                }
                else
                {
                    // Contains keeps a source from being listed twice, so StopTimeResume plays it
                    // only once.
                    if (!PauseAudio.Contains(audio)) PauseAudio.Add(audio);
                    audio.Pause();
                }

            }
            // Yields once per sound entry, which spreads the scan over frames.
            yield return null;
        }
    }
    public void StopTimeStop()
    {
        // StopCoroutine with a string only ends a coroutine that was started with the string form
        // of StartCoroutine.
        StopCoroutine("TimeStopStopSound");
    }
    public void  StopTimeResume()
    {
        foreach (var item in PauseAudio)
        {
            item.Play();
            print("play");
        }
        // Clearing keeps a later resume from replaying sources that were not paused again.
        PauseAudio.Clear();
    }
    /// <summary>
    /// 获取指定的音频源
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public  AudioSource GetAppointAudioSource(SoundName name)
    {
        foreach (var item in Audio_Source)
        {
            // Pooled sources keep their clip after finishing, so this can return an idle source
            // that last played the clip. Null means no pooled source has held it.
            if (item.clip == GetSound(name))
                return item;
        }
        return null;
    }
    /// <summary>
    /// 获取 正在空闲的音源
    /// </summary>
    private AudioSource GetAudioSource()
    {
        foreach (AudioSource source in Audio_Source)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }
        // When no source is idle, a new one is added to the camera and kept in the pool.
        AudioSource temp = Camera.main.gameObject.AddComponent<AudioSource>();
        Audio_Source.Add(temp);
        return temp;
    }
}
