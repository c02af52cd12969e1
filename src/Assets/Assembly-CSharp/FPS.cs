/*
 * Update counts frames; a coroutine started in Start divides that count by the real time since its
 * last sample, resets it, and shows the truncated rate in the optional Text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FPS : MonoBehaviour
{
    //帧数
    int Frames = 0;
    float LastInterval;
    //计算好的FPS
    float Fps = 0;
    public Text text;
    void Start()
    {
        Application.targetFrameRate = 60;
        StartCoroutine(FPSUpdate());
    }

    void Update()
    {
        Frames++;
    }


    private IEnumerator FPSUpdate()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            // The first sample spans all time since startup because LastInterval starts at zero;
            // after that, 12 frames in 0.2 s gives 60.
            Fps = Frames / (Time.realtimeSinceStartup - LastInterval);
            Frames = 0;
            LastInterval = Time.realtimeSinceStartup;
            if (text != null)
            {
                text.text = ((int)Fps).ToString();
            }
            yield return new WaitForSeconds(0.2f);
        }

    }

}
