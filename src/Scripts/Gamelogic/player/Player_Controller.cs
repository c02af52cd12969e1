/*
 * Drives the player's horizontal position toward a target X, PlayerPosX, which body-tracking
 * callbacks set, or the arrow keys in the Windows editor. Update eases toward that target while
 * the game runs or during the CGJellyAI stage. It clamps the position to the left and right
 * borders and re-enables vertical movement when the player is grounded and unhurt. MoveDownAndUp
 * moves up directly or down through the CharacterController, depending on IsUpOrDownMove, and
 * plays the matching jump animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Player_Controller : MonoBehaviour {
    [HideInInspector]
    public CharacterController ch;

    public bool IsUpOrDownMove; //判断是否可以上下移动
    public bool IsMove;

    public float BorderLeftX; //边界左坐标
    public float BorderRightX;
    public float PlayerPosX;

    /// <summary>
    /// Start is a coroutine: it waits frame by frame until the main game scene is current, and only
    /// then subscribes to the tracking callback.
    /// </summary>
    private IEnumerator Start() {
        ch = GetComponent<CharacterController>();

        IsMove = true;
        while (StaticManager.CurrentGame != CurrentGameInterface.MainGameScene) {
            yield return null;
        }
        if (OrbbecController.Instance != null) {
            OrbbecController.Instance.UserMoveCallback += HorizontalMove;
        }
    }

    private void Update() {
        if (StaticManager.Instance.GameMainData_Instance.IsStartGame || StaticManager.Instance.UIManager_Instance.CurrentInterfaceStage == InterfaceStage.CGJellyAI) {
            // The lerp factor is deltaTime times MoveSpeed; e.g. at 60 fps and a speed of 6, the
            // remaining gap shrinks by about a tenth each frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(PlayerPosX, transform.position.y, transform.position.z), Time.deltaTime * StaticManager.Instance.PlayerSystem.MoveSpeed);
        }

        if (ch.isGrounded && !StaticManager.Instance.Player_Status_Instance.IsBeInJured) {
            IsUpOrDownMove = true;             
        }

        // Clamping also rewrites the target, so the lerp stops pulling past the border.
        if (transform.position.x < BorderLeftX) {
            transform.position = new Vector3(BorderLeftX, transform.position.y, transform.position.z);
            PlayerPosX = BorderLeftX;
        }
        else if (transform.position.x > BorderRightX) {
            transform.position = new Vector3(BorderRightX, transform.position.y, transform.position.z);
            PlayerPosX = BorderRightX;
        }

        if (Application.platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetKey(KeyCode.LeftArrow)) {
                PlayerPosX -= 1.0f;
            }
            if (Input.GetKey(KeyCode.RightArrow)) {
                PlayerPosX += 1.0f;
            }
        }
    }

    public void HorizontalMove(object posx) {
        if (!IsMove) {
            posx = 0.0f;
        }

        // posx must be a boxed float and is scaled so that 1 maps to the right border; e.g. 0.5
        // with BorderRightX 8 gives 4.
        PlayerPosX = (float)posx * BorderRightX;
    }

    /**人物左右移动*/
    public void HorizontalMove(object sender, UserSkeletonEventArgs a) {
        if (StaticManager.CurrentGame != CurrentGameInterface.MainGameScene) {
            return;
        }
        // Screen X is multiplied by 20 with no border scaling; Update clamps the result.
        PlayerPosX = a.Screenposition.x * 20;

        if (!IsMove) {
            PlayerPosX = 0;
        }
    }

    /**人物上下移动*/
    public void MoveDownAndUp(Vector3 v3) {
        if (IsUpOrDownMove) {
            if (!StaticManager.Instance.Player_Status_Instance.IsBeInJured) {
                StaticManager.Instance.PlayerSystem.anim.PlayAnim("JumpUp");
            }
            transform.position += v3 * Time.deltaTime;
        }
        else {
            if (!StaticManager.Instance.Player_Status_Instance.IsBeInJured) {
                StaticManager.Instance.PlayerSystem.anim.PlayAnim("JumpDown");
            }
            // Downward moves go through the CharacterController, so collisions and isGrounded
            // update; upward moves set the position directly.
            ch.Move(-v3 * Time.deltaTime);
        }
    }
}
