/*
 * Moves a hazard trigger below the player and flags an injury when the player enters it while not
 * already injured.
 */
using System;
using UnityEngine;

public class DeathPedalMove : MonoBehaviour {

    public void DeathPedalMovePlayer() {
        // Four pedal intervals below the player, with x and z at zero; an interval of 2.5 at
        // player y 30 gives y 20.
        transform.position = new Vector3(0, StaticManager.Instance.PlayerSystem.transform.position.y - StaticManager.Instance.PedalCreateAndRecycle_Instance.PedalIntervalHeight * 4.0f, 0);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag.Equals("Player") && !StaticManager.Instance.Player_Status_Instance.IsBeInJured) {
            StaticManager.Instance.Player_Status_Instance.IsInvokeBeInJured = true;
        }
    }

}
