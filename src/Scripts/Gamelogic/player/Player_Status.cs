/*
 * Tracks the player's health and the injury sequence. A set IsInvokeBeInJured makes FixedUpdate
 * start BeInJured, which sets IsBeInJured at once so it is started only once. While health
 * remains, the player bounces on a spring with decaying speed, fades and revives on a new pedal.
 * At zero health, the level is torn down, the player drops, and the final score is shown.
 * GameEndCallBack then stops the music, sends stats, fades, and reloads the scene through Dead.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Status : MonoBehaviour {
    public RolesStatus status;
    public bool IsBeInJured; //是否再受伤之后
    public PhysicsSpring physicsSpring; //弹簧类
    /// <summary>
    /// Scales the bounce speed on each ground contact while injured. It is reset to 0.88 in Start
    /// and at each injury.
    /// </summary>
    public float percentage;

    public List<Face> faces;
    public GameObject NeedSetFaceObj;
    /// <summary>
    /// Request flag read by FixedUpdate; it is cleared once the injury is under way.
    /// </summary>
    public bool IsInvokeBeInJured;
    // Use this for initialization
    void Start() {
        physicsSpring = GetComponent<PhysicsSpring>();
        physicsSpring.Init();
        percentage = 0.88f;
    }

    void OnEnable() {
        // Runs on every enable, so health and speed are full again each time the object is
        // enabled.
        status.CurrentHealth = status.MaxHealth;
        status.CurrentMoveSpeed = status.DefaultMoveSpeed;
    }

    private void FixedUpdate() {
        if (IsBeInJured) {
            // On each grounded fixed step, the spring is sent upward at a lower speed. The
            // percentage steps 0.88, 0.83, 0.78, and so on, and can end just below zero (about
            // 0.03 to -0.02).
            if (StaticManager.Instance.Player_Controller_Instance.ch.isGrounded) {
                physicsSpring.JumpUpOrJumpDown = true;
                physicsSpring.SetDefaultMoveSpeed(physicsSpring.DefaultMoveDownSpeed * percentage, 0.0f);
                physicsSpring.SetInitMoveSpeed();
                if (percentage > 0.0f) {
                    percentage -= 0.05f;
                }
            }
            IsInvokeBeInJured = false;
        } else {
            if (IsInvokeBeInJured) {
               // StartCoroutine runs BeInJured up to its first yield, so IsBeInJured is already
               // true by the next FixedUpdate and a second start can't happen.
               StartCoroutine(BeInJured());
            }
        }
    }

    public IEnumerator BeInJured() {
        StaticManager.Instance.PlayerSystem.anim.PlayAnim("Dead");
        IsBeInJured = true;
        // Health drops before the check below, so the hit that reaches 0 takes the game-over
        // branch.
        status.CurrentHealth--;
        StaticManager.Instance.GameMainData_Instance.ClearProp();
        StartCoroutine(SceneRecycle());

        StaticManager.Instance.UIManager_Instance._UIMD_Health.StartInvokeing();

        //处于受伤状态的时候关闭背景音乐,之后根据 IsBeInJured 修改状态重新播放背景音乐
        StaticManager.Instance.PlayerSystem.IsOffBackGroundMusic = true;
        StartCoroutine(StaticManager.Instance.SoundManager_Instance.StopAllSound());
        if (status.CurrentHealth > 0) {
            SetFace("Loser");
            StaticManager.Instance.Player_Controller_Instance.IsMove = false;
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.fail2, true);

            //当前高度距离地面
            float height = transform.position.y - ((StaticManager.Instance.GameMainData_Instance.GetCurrentBestHeightStage() - 1) * StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight);

            if (height >= StaticManager.Instance.PedalCreateAndRecycle_Instance.EveryStageHeight / 2) {
                physicsSpring.MaxMoveDownSpeed *= 1.5f;
                physicsSpring.SetDefaultMoveSpeed(8f, StaticManager.Instance.PlayerSystem.CurrentMoveDownSpeed * 1.5f);
            }
            else {
                physicsSpring.SetDefaultMoveSpeed(8f, StaticManager.Instance.PlayerSystem.CurrentMoveDownSpeed);
            }

            percentage = 0.88f;

            bool openJellySpeak = true;
            // Each frame moves the spring up or down as JumpUpOrJumpDown says; FixedUpdate sets
            // that flag on ground contact. The loop ends once downward speed drops below 0.5, and
            // the speech bubble pops once when it first drops below 3.
            while (true) {
                if (!physicsSpring.JumpUpOrJumpDown) {
                    physicsSpring.ChMove(false);
                    physicsSpring.SetCurrentMoveSpeed(false);
                } else {
                    physicsSpring.ChMove(true);
                    physicsSpring.SetCurrentMoveSpeed(true);
                }

                if (openJellySpeak && physicsSpring.CurrentMoveDownSpeed < 3.0f) {
                    StaticManager.Instance.UIManager_Instance._UIMD_JellySpreak.spreak.sprite = StaticManager.Instance.UIManager_Instance._UIMD_JellySpreak.spreakBox[UnityEngine.Random.Range(0, StaticManager.Instance.UIManager_Instance._UIMD_JellySpreak.spreakBox.Count)];
                    StaticManager.Instance.UIManager_Instance._UIMD_JellySpreak.spreak.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                    openJellySpeak = false;
                }

                if (physicsSpring.CurrentMoveDownSpeed < 0.5f) {
                    break;
                }
                yield return null;
            }
            StaticManager.Instance.UIManager_Instance._UIMD_JellySpreak.spreak.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack);
            StaticManager.Instance.SoundManager_Instance.StopSound(SoundName.fail2,1.0f);
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.fail1, false);
           
            // The fades happen only in the main game scene, but the revive below runs in any
            // scene.
            if (StaticManager.CurrentGame == CurrentGameInterface.MainGameScene) {
                StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(1f, 1.3f, null, null);
            }
            StaticManager.Instance.PlayerSystem.anim.PlayAnim("Idle");
            SetFace("Idle");
            // Matches the 1.3-second fade so the revive happens behind the black screen.
            yield return new WaitForSeconds(1.3f);
            //生成再生岛    
            if (StaticManager.CurrentGame == CurrentGameInterface.MainGameScene) {
            StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(0f, 0.5f, () => {
                StaticManager.Instance.UIManager_Instance.Blacking.transform.localScale = Vector3.zero;
            }, null);
            }
            StaticManager.Instance.PedalCreateAndRecycle_Instance.ReviveCreatePedal();
            yield return new WaitForSeconds(1);
            // After one second on the new pedal, the injury ends; this re-enables shooting and
            // movement.
            IsBeInJured = false;
            StaticManager.Instance.PlayerSystem.IsOffBackGroundMusic = false;
            StaticManager.Instance.Player_Controller_Instance.IsMove = true;
            yield return null;
        } else {
            SetFace("Happy");
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.gameover, true);
            StaticManager.Instance.UIManager_Instance._UIMD_Other.PlayerDieLeftUIPosMove();
            // Each queued pedal goes back to the pool before the queue is emptied.
            foreach (GameObject item in StaticManager.Instance.PedalCreateAndRecycle_Instance.queStagePedal) {
                StaticManager.Instance.GameObjectPool_Instance.recycle(item);
            }
            StaticManager.Instance.PedalCreateAndRecycle_Instance.queStagePedal.Clear();

            DestroySceneNoNeedGameObject();

            // Truncated height taken before the drop, recorded later once the player lands.
            int deadHeight = (int)StaticManager.Instance.PlayerSystem.transform.position.y;
            StartCoroutine(StaticManager.Instance.DeadCreateStar_Instance.CreateStar(StaticManager.Instance.PlayerSystem.transform.position.y));

            // Above 20 units, physics takes over: with the CharacterController off and a
            // non-kinematic Rigidbody, the player falls freely. Lower down, a 2-second bounce
            // tween moves the player to y 0.1.
            if (StaticManager.Instance.PlayerSystem.transform.position.y > 20.0f) {
                GetComponent<CharacterController>().enabled = false;
                GetComponent<BoxCollider>().enabled = true;
                GetComponent<Rigidbody>().isKinematic = false;
            }
            else {
                DOTween.To(() => { return StaticManager.Instance.PlayerSystem.transform.position; }, p => { StaticManager.Instance.PlayerSystem.transform.position = p; }, new Vector3(StaticManager.Instance.PlayerSystem.transform.position.x, 0.1f, StaticManager.Instance.PlayerSystem.transform.position.z), 2.0f).SetEase(Ease.OutBounce);
            }
            // Removes a star each frame until the player is below 3 units. Then it stops movement,
            // clears the stars, records deadHeight and waits for the final score display to
            // finish.
            while (true) {
                if (StaticManager.Instance.PlayerSystem.transform.position.y < 3.0f) {
                    StaticManager.Instance.Player_Controller_Instance.IsMove = false;
                    StartCoroutine(StaticManager.Instance.DeadCreateStar_Instance.ClearStar());
                    StaticManager.Instance.MinimumPassingScore_Instance.ChangeConfigtxt(deadHeight);
                    yield return StartCoroutine(StaticManager.Instance.UIManager_Instance._UIMD_CloseAnAccount.SetCloseAnAccountTotalScoreShow());
                    break;
                }
                StaticManager.Instance.DeadCreateStar_Instance.RemoveStar();
                yield return null;
            }
        }

    }
    public void GameEndCallBack() {
        // Picks the tier that is playing: above 100000 is A, above 50000 is B, otherwise C. For
        // example, 60000 gives ScoreB.
        SoundName name = SoundName.ScoreC;
        if (StaticManager.Instance.GameMainData_Instance.TotalScore > 100000) {
            name = SoundName.ScoreA;
        } else if (StaticManager.Instance.GameMainData_Instance.TotalScore > 50000) {
            name = SoundName.ScoreB;
        }
        StaticManager.Instance.SoundManager_Instance.StopSound(name, 2.0f);
        StaticManager.Instance.SoundManager_Instance.StopSound(SoundName.CloseAccountBG, 2.0f);
        uMengData();
        // Fades to black over 2 seconds, then calls Dead.
        StaticManager.Instance.UIManager_Instance.BlackTransitionalperiod(1f, 2f, () => {
            Debug.Log("GameOver:" + DateTime.Now);
            Dead();
        }, null);
    }
    private void uMengData() {
        //上传数据到友盟
        OperationData.Analyser.Event("EatStarNumber", StaticManager.Instance.GameMainData_Instance.EatStarNumber.ToString());
        OperationData.Analyser.Event("FightSucceedNumber", StaticManager.Instance.UIManager_Instance._UIMD_WingProgressBar.WingUserNumber.ToString());
        OperationData.Analyser.Event("Height", StaticManager.Instance.GameMainData_Instance.CurrentBestHeightStage.ToString());
        OperationData.Analyser.Event("KillBirdEnemyNumber", StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum.ToString());
        OperationData.Analyser.Event("KillFlyEnemyNumber", StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum.ToString());
        OperationData.Analyser.Event("KillUFOEnemyNumber", StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum.ToString());
        OperationData.Analyser.Event("Score", StaticManager.Instance.GameMainData_Instance.TotalScore.ToString());
        OperationData.Analyser.Event("SkipHelpFaq", StaticManager.Instance.UIManager_Instance._UIMD_NewbieGuide.IsHelpingJumpLoading.ToString());
    }

    public IEnumerator PlayFailSound() {
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.fail1, false);
        yield return new WaitForSeconds(1.5f);
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.fail2, true);
    }

    public void SetFace(string faceName) {
        // faceName must match an entry. Otherwise Find returns null and reading .face throws.
        // Renderer.material gives this renderer its own material instance.
        NeedSetFaceObj.GetComponent<Renderer>().material.mainTexture = faces.Find(p => {
            return p.FaceName == faceName;
        }).face;
    }

    public void Dead() {
        // Set before the load so the reloaded scene sees the end state through the static field.
        StaticManager.CurrentGame = CurrentGameInterface.TheEnd;
        Application.LoadLevelAsync("Main_GameScene");
    }

    public IEnumerator SceneRecycle() {
        // Both clear-ups start side by side; this waits one frame, not for them to finish.
        StartCoroutine(StaticManager.Instance.PedalCreateAndRecycle_Instance.ClearPedal());
        StartCoroutine(StaticManager.Instance.EnemyCreateAndRecycle_Instance.ClearEnemy());
        yield return null;
    }

    public void DestroySceneNoNeedGameObject() {
        StaticManager.Instance.PedalCreateAndRecycle_Instance.Destroy();
        StaticManager.Instance.PropCreateRecycle_Instance.Destroy();
        StaticManager.Instance.EnemyCreateAndRecycle_Instance.Destroy();
        // Clears the pooled bullets by their pool key, the Player_Bullet prefab name.
        StartCoroutine(StaticManager.Instance.GameObjectPool_Instance.ClearPool("Player_Bullet"));
    }
}

/// <summary>
/// Pairs a name with a texture for SetFace lookups; Serializable lets the list be edited in the
/// inspector.
/// </summary>
[System.Serializable]
public class Face {

    public string FaceName;
    public Texture face;

}
