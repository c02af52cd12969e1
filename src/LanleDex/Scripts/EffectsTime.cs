/*
 * Destroys its GameObject once EfsTime, reduced by frame time, drops below zero, or as soon as the
 * player is flagged injured.
 */
using UnityEngine;

public class EffectsTime : MonoBehaviour {

    public float EfsTime;

    void Update()
    {

        if (StaticManager.Instance.Player_Status_Instance.IsBeInJured)
        {
            Destroy(gameObject);
        }

        EfsTime -= Time.deltaTime;

        if (EfsTime < 0)
        {
            Destroy(gameObject);
        }

    }
}
