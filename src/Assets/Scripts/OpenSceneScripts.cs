/*
 * Startup sequence: waits for a GameMainData object to exist, initialises StaticManager, waits 0.1
 * s, then switches on every MonoBehaviour it finds. After that it starts the wing watcher, spawns
 * the QuitGame prefab, and handles the end state and background music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenSceneScripts : MonoBehaviour {

    private IEnumerator Start() {

        while(FindObjectOfType<GameMainData>() == null) {
            yield return null;
        }

        StaticManager.Instance.Init();

        yield return new WaitForSeconds(0.1f);

        // FindObjectsOfType returns components on active objects only, so this enables components
        // that were disabled on active objects.
        MonoBehaviour[] mons = FindObjectsOfType<MonoBehaviour>();
        foreach(MonoBehaviour mon in mons) {
            mon.enabled = true;
        }

        StartCoroutine(CreateWing());

        Instantiate(Resources.Load<GameObject>("ScenePrefabs/QuitGame"));

        // On the end screen, drops all tracked users if a controller exists and releases the
        // shared static state.
        if(StaticManager.CurrentGame == CurrentGameInterface.TheEnd) {
            if(OrbbecController.Instance != null)
                OrbbecController.Instance.DropAllUsers();
            StaticManager.Instance.ReleaseStatic();
        }
        // Plays looping standby music unless the game is in one of the two idle states.
        if (StaticManager.CurrentGame != CurrentGameInterface.CGIdleIngMainGameScene &&
            StaticManager.CurrentGame != CurrentGameInterface.CGIdleScene) {
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.StandbyInterfaceBG, true);
        }
    }

    /// <summary>
    /// Checks every 0.5 s until the controller reports a lost user, then creates a single "Wing"
    /// object carrying CheckWaveArms and stops.
    /// </summary>
    private IEnumerator CreateWing() {
        while (true) {
            if (OrbbecController.Instance != null && OrbbecController.Instance.userLostFlag) {
                new GameObject("Wing", typeof(CheckWaveArms));
                break;
            } else {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

}
