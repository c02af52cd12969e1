/*
 * Acts as a score threshold: on the first player contact it stores a rank parsed from its own
 * name, flags the passing-score manager, plays a sound, spawns a pooled effect at the player, and
 * shrinks away before destroying itself.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class MinimumPassingScoreRam : MonoBehaviour {

    private bool IsInvokeTrigger = true;

    private void OnTriggerEnter(Collider other) {
        if(other.tag.Equals("Player") && IsInvokeTrigger) {
            // Takes the piece after the first '_' or '(', so a name such as "Ram_3" yields rank 3.
            StaticManager.Instance.GameMainData_Instance.Rank = int.Parse(name.Split('_', '(')[1]);
            // Cleared here so that repeat contacts during the shrink do nothing.
            IsInvokeTrigger = false;
            StaticManager.Instance.MinimumPassingScore_Instance.IsSetHeight = true;
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.BreakMinimum, false);
            StaticManager.Instance.GameObjectPool_Instance.Create(StaticManager.Instance.MinimumPassingScore_Instance.Efc.name,
                StaticManager.Instance.MinimumPassingScore_Instance.Efc,
                StaticManager.Instance.PlayerSystem.transform.position,
                StaticManager.Instance.MinimumPassingScore_Instance.Efc.transform.rotation);
            transform.DOScale(Vector3.zero, 1.0f).OnComplete(() => {
                Destroy(this.gameObject);
            });
        }
    }
}
