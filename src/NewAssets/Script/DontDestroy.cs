/*
 * Keeps its GameObject across scene loads, logs the current time, then loads Main_GameScene.
 */
using System;
using UnityEngine;

public class DontDestroy : MonoBehaviour {


    void Awake() {
        DontDestroyOnLoad(this.gameObject);
        Debug.Log("BraveJelly:" + DateTime.Now);
    }

    void Start() {

        Application.LoadLevel("Main_GameScene");

    }


}
