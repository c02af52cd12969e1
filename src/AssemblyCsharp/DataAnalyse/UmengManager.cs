/*
 * Keeps one object alive across scene loads to drive the Umeng session: resume on start, alternate
 * pause and resume on pause callbacks, and kill on quit.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    private bool isPause = true;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
    }

    void OnApplicationPause()
    {
        // isPause starts true, so the first callback pauses and the second resumes.
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }
        isPause = !isPause;
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
