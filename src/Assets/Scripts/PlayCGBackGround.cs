/*
 * Loads a background clip from Resources and plays it on loop from an object kept across scene
 * loads; StopCGBG fades the volume to zero over one second and then destroys the object.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayCGBackGround : MonoBehaviour {

    [HideInInspector]
    public AudioSource CGAudio;

    private void Awake() {

        CGAudio = GetComponent<AudioSource>();

        CGAudio.clip = Resources.Load<AudioClip>("JellySound/MainIdleBG");

        CGAudio.loop = true;

        CGAudio.Play();

        DontDestroyOnLoad(this.gameObject);
    }

    public void StopCGBG() {
        DOTween.To(() => {
            return CGAudio.volume;
        }, (p) => {
            CGAudio.volume = p;
        }, 0, 1.0f).OnComplete(() => {
            Destroy(this.gameObject);
        });
    }

}
