/*
 * Quits the application one unscaled second after Escape or Home is first pressed; later presses
 * don't restart the timer, and Quit is called only once.
 */
using UnityEngine;


public class InputStaticManager : MonoBehaviour {

    public bool IsQuitGame = false;
    public float curTime = 0;

    bool IsOnClickQuitGame = false;
    
    // Update is called once per frame
    void Update () {
        

        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
            if (!IsQuitGame) {
                IsQuitGame = true;
                // Unscaled time keeps the delay working while the game is paused.
                curTime = Time.unscaledTime;
            }
        }

        if (IsQuitGame && Time.unscaledTime >= curTime + 1.0f && !IsOnClickQuitGame) {
            IsOnClickQuitGame = true;
            Application.Quit();
        }

        
   }
}
