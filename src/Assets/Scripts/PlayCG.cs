/*
 * On start, spawns one of two scene prefabs chosen by the current game state and fades a black
 * image out over one second, then hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayCG : MonoBehaviour {

    public List<GameObject> Scene;

    public Image black;

    private void Start() {
        AsyncAddLoadScene();
        // With SetUpdate(true) the fade still runs when the time scale is zero.
        black.DOFade(0.0f, 1.0f).SetUpdate(true).OnComplete(() => {
            black.gameObject.SetActive(false);
        });
    }

    private void AsyncAddLoadScene() {
        // The opening and ending states use the first prefab; any other state uses the second.
        if(StaticManager.CurrentGame == CurrentGameInterface.InitCG || 
            StaticManager.CurrentGame == CurrentGameInterface.TheEnd) {
            Instantiate(Scene[0]);
        } else {
            Instantiate(Scene[1]);
        }
    }
}
