/*
 * Drives the player's vertical motion on each physics step and reacts to what the character
 * controller touches. FixedUpdate first updates the rise and fall speeds, then passes the matching
 * speed to Player_Controller.MoveDownAndUp, then records grounding. Landing on a pedal while
 * falling triggers that pedal's SpecialFunction, and each hit reports its height to _AIAutoGame.
 * PlayBackGroundMusic is a long-running coroutine that switches music from house to sky to space
 * as the player climbs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PlayerSystem : MonoBehaviour
{
    public AnimationController anim;
    public Stage currentStage;
    public bool IsOffBackGroundMusic;
    public bool IsGround;
    public bool IsInvokeJumpFun;
    Player_Controller player_Controller;
    [Range(0, 10)]
    public float MoveSpeed;
    [Range(0, 100)]
    public float DefaultMoveDownAndUpSpeed;
    public float CurrentMoveUpSpeed;
    public float CurrentMoveDownSpeed;
    [Range(0, 1)]
    public float UpPer;
    [Range(1, 2)]
    public float DownPer;
    /// <summary>
    /// Rising ends once CurrentMoveUpSpeed drops to this value or below.
    /// </summary>
    public float MixMoveUpSpeed;
    void Start()
    {
        player_Controller = GetComponent<Player_Controller>();
        anim = GetComponent<AnimationController>();
        CurrentMoveUpSpeed = DefaultMoveDownAndUpSpeed;
        // Falling starts at a third of the default speed and grows from there.
        CurrentMoveDownSpeed = DefaultMoveDownAndUpSpeed / 3;
        IsInvokeJumpFun = true;
    }

    void FixedUpdate()
    {
        SetPlayerJumpSpeed();
        InvokeCharacterControllerPort();
        CharacterIsGrounded();
    }
    /// <summary>
    /// Only sets IsGround; OnControllerColliderHit is what clears it.
    /// </summary>
    void CharacterIsGrounded()
    {
        if (player_Controller.ch.isGrounded)
        {
            IsGround = true;
        }
    }
    /// <summary>
    /// While rising, the up speed decays geometrically: a default of 30 with UpPer 0.9 gives 27,
    /// then 24.3, and so on until it reaches MixMoveUpSpeed, which switches to falling. While
    /// falling, the up speed is reset and the down speed grows by DownPer each step, capped at 15:
    /// 10 times 1.2 gives 12, then 14.4, then 15.
    /// </summary>
    void SetPlayerJumpSpeed()
    {
        if (IsInvokeJumpFun)
        {
            if (player_Controller.IsUpOrDownMove)
            {
                CurrentMoveDownSpeed = DefaultMoveDownAndUpSpeed / 3;
                // A pending Spring power doubles the launch speed once and is then consumed,
                // before this step's decay applies; for example, 30 becomes 60 and then 54 with
                // UpPer 0.9.
                if (StaticManager.Instance.GameMainData_Instance.GetPropUsePower(PropType.Spring))
                {
                    CurrentMoveUpSpeed = DefaultMoveDownAndUpSpeed * 2;
                    StaticManager.Instance.GameMainData_Instance.OffPropUsePower(PropType.Spring);
                }

                CurrentMoveUpSpeed *= UpPer;
                if (CurrentMoveUpSpeed <= MixMoveUpSpeed)
                {
                    player_Controller.IsUpOrDownMove = false;
                }
            }
            else
            {
                CurrentMoveUpSpeed = DefaultMoveDownAndUpSpeed;
                CurrentMoveDownSpeed *= DownPer;
                if (CurrentMoveDownSpeed >= 15)
                {
                    CurrentMoveDownSpeed = 15;
                }
            }
        }
    }
    void InvokeCharacterControllerPort()
    {
        // Movement is applied only after the game has started or during the CGJellyAI interface
        // stage, and never while the player is injured.
        if (StaticManager.Instance.GameMainData_Instance.IsStartGame|| StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage==InterfaceStage.CGJellyAI)
        {
            if (IsInvokeJumpFun)
            {
                if (!StaticManager.Instance.Player_Status_Instance.IsBeInJured)
                {
                    player_Controller.MoveDownAndUp(new Vector3(0, player_Controller.IsUpOrDownMove ? CurrentMoveUpSpeed : CurrentMoveDownSpeed, 0));
                }
            }
        }
    }
    /// <summary>
    /// A non-pedal hit clears IsGround. A pedal hit while falling fires the pedal's effect and
    /// clears it too, while a pedal hit while rising leaves it unchanged. Any pedal contact also
    /// nudges the player up by the frame time.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!hit.collider.tag.Equals("Pedal"))
        {
            IsGround = false;
        }
        else
        {
            if (!player_Controller.IsUpOrDownMove)
            {
                // Objects tagged Pedal must carry an F_Pedal_Status.
                hit.gameObject.GetComponent<F_Pedal_Status>().SpecialFunction();
                IsGround = false;
            }
        }
        if (hit.collider.tag.Equals("Pedal"))
        {
            transform.position += Vector3.up * Time.deltaTime;
        }
        if (hit.gameObject.tag.Equals("Prop"))
        {
            if (hit.gameObject.GetComponent<Spring_Prop>() != null)
            {
                StartCoroutine(hit.gameObject.GetComponent<Spring_Prop>().SpringFunction());
            }
        }
        if (!hit.gameObject.tag.Equals("Prop"))
        {
            // The jump sound plays at the main camera for every non-Prop hit, including hits while
            // rising.
            AudioSource.PlayClipAtPoint(StaticManager.Instance.SoundManager_Instance.GetSound(SoundName.jump),Camera.main.transform.position);
        }
        // The hit object's y is rounded; for example, 12.6 gives 13.
        StaticManager.Instance.UIManager_Instance._AIAutoGame.IsGetPos = true;
        StaticManager.Instance.UIManager_Instance._AIAutoGame.CurrentPlayerHeight = Mathf.RoundToInt(hit.transform.position.y);
    }
    /// <summary>
    /// The outer loop waits while music is off, fades out the old tracks, picks the pair for
    /// currentStage and plays the intro track once per stage change. The inner loop then restarts
    /// the loop track whenever neither track is playing.
    /// </summary>
    public IEnumerator PlayBackGroundMusic()
    {
        var background = SoundName.background_1;
        var background_loop = SoundName.background_Loop1;
        bool isPlayingBackGroundMusic=true;
        bool isBreakPlayingBackGroundLoopMusic = false;
        while (true)
        {
            while (IsOffBackGroundMusic)
            {
                yield return null;
            }

            // At this point the variables still name the previous pass's tracks, so the old
            // stage's music is what fades out; on house nothing fades.
            if (currentStage!=Stage.house)
            {
                var audio = StaticManager.Instance.SoundManager_Instance.GetAppointAudioSource(background);
                var audio2 = StaticManager.Instance.SoundManager_Instance.GetAppointAudioSource(background_loop);
                if (audio!=null)
                {
                    DOTween.To(() => audio.volume, p => audio.volume = p, 0, 1).OnComplete(() => audio.Stop());
                }

                if (audio2!=null)
                {
                    DOTween.To(() => audio2.volume, p => audio2.volume = p, 0, 1).OnComplete(() => audio2.Stop());
                }
            }
            switch (currentStage)
            {
                case Stage.house:
                    background = SoundName.background_1;
                    background_loop = SoundName.background_Loop1;
                    break;
                case Stage.sky:
                    background = SoundName.background_2;
                    background_loop = SoundName.background_Loop2;
                    break;
                case Stage.space:
                    background = SoundName.background_3;
                    background_loop = SoundName.background_Loop3;
                    break;
            }

            if (isPlayingBackGroundMusic)
            {
                if (!StaticManager.Instance.SoundManager_Instance.IsPlaying(background))
                {
                    StaticManager.Instance.SoundManager_Instance.PlaySound(background, false);
                }
                isPlayingBackGroundMusic = false;
            }
            while (true)
            {

                if (!StaticManager.Instance.SoundManager_Instance.IsPlaying(background)&&!StaticManager.Instance.SoundManager_Instance.IsPlaying(background_loop))
                {
                    StaticManager.Instance.SoundManager_Instance.PlaySound(background_loop, true);
                }
                // House changes to sky for y from 240 up to but not including 840, and sky changes
                // to space above 840. Each change breaks to the outer loop so the tracks switch.
                if (StaticManager.Instance.PlayerSystem.transform.position.y >= 240)
                {
                    if (StaticManager.Instance.PlayerSystem.transform.position.y < 840 && currentStage == Stage.house)
                    {
                        isBreakPlayingBackGroundLoopMusic = true;
                        isPlayingBackGroundMusic = true;
                        currentStage = Stage.sky;

                    }
                }
                if (StaticManager.Instance.PlayerSystem.transform.position.y > 840 && currentStage == Stage.sky)
                {
                    isPlayingBackGroundMusic = true;
                    isBreakPlayingBackGroundLoopMusic = true;
                    currentStage = Stage.space;

                }
                if (isBreakPlayingBackGroundLoopMusic)
                {
                    isBreakPlayingBackGroundLoopMusic = false;
                    break;
                }
                // Turning music off breaks out without changing stage. When music comes back on,
                // the intro is not replayed, because isPlayingBackGroundMusic is already false.
                if (IsOffBackGroundMusic)
                {
                    break;
                }
                yield return null;
            }
            yield return null;
        }
    }
}
