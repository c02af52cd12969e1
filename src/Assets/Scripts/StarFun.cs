/*
 * Drives a pooled pickup. When enabled, two coroutines poll each frame for an active magnet within
 * 5 units or an exclude magnet within 4 units and set the movement stage. FixedUpdate then pulls
 * the object toward the player or pushes it away. On touching the player it collects once,
 * shrinks, recycles itself and adds to the star count. OnDisable resets it for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StarFun : MonoBehaviour {
    
    private StarMoveStage stage;

    void OnEnable() {
        StartCoroutine(MagnetMove());
        StartCoroutine(ExcludeMagnetMove());
    }
    
    void FixedUpdate() {

        // Each physics step moves a fixed 1/3 unit along the normalised direction, however far
        // away the player is.
        if(this.stage == StarMoveStage.Magne) {
            transform.position += (StaticManager.Instance.PlayerSystem.transform.position - transform.position).normalized / 3.0f;
        }else if(this.stage == StarMoveStage.Exclude) {
            transform.position += (transform.position - StaticManager.Instance.PlayerSystem.transform.position).normalized / 3.0f;
        }
        
    }

	/// <summary>
	/// Each coroutine ends after setting its stage, but the other keeps polling and can still
	/// overwrite the stage later.
	/// </summary>
	private IEnumerator MagnetMove() {
        while (true) {
            if (StaticManager.Instance.GameMainData_Instance.magnet.CurrentRemainingTime > 0 &&
                Vector3.Distance(transform.position, StaticManager.Instance.PlayerSystem.transform.position) < 5.0f) {
                this.stage = StarMoveStage.Magne;
                break;
            }
            yield return null;
        }
    }

    private IEnumerator ExcludeMagnetMove() {
        while (true) {
            if (StaticManager.Instance.GameMainData_Instance.ExcludeMagnet.CurrentRemainingTime > 0.0f &&
                Vector3.Distance(transform.position, StaticManager.Instance.PlayerSystem.transform.position) < 4.0f) {
                this.stage = StarMoveStage.Exclude;
                break;
            }
            yield return null;
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Player")) {
            // Disabling the collider makes the pickup count once while the 0.2 s shrink runs; the
            // pool callback in DeadCreateStar re-enables it.
            GetComponent<Collider>().enabled = false;
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.EatStar, false);
            
            transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => {
                StaticManager.Instance.GameObjectPool_Instance.recycle(this.gameObject);
            });

            // Each star adds LollipopMultiple rather than 1, then the star counter display is
            // redrawn with the new total.
            StaticManager.Instance.GameMainData_Instance.EatStarNumber += StaticManager.Instance.GameMainData_Instance.LollipopMultiple;
            StaticManager.Instance.TypeManager_Instance.SetTypeface(TypefaceName.Star,
                StaticManager.Instance.UIManager_Instance._UIMD_Other.StarParent,
                StaticManager.Instance.GameMainData_Instance.EatStarNumber, 0);
        }
    }

    /// <summary>
    /// Stopping coroutines here prevents duplicates when OnEnable restarts them on reuse; the stage
    /// returns to None so a recycled star starts still.
    /// </summary>
    private void OnDisable() {
        this.stage = StarMoveStage.None;
        transform.DOPause();
        StopAllCoroutines();
    }

}
