/*
 * Holds up and down speeds for a bouncing motion and turns them into per-frame displacements.
 * These can be applied through a CharacterController, a Rigidbody or the transform directly.
 * SetDefaultMoveSpeed sets the baseline, SetCurrentMoveSpeed scales the current speeds by
 * percentages each call, and GetPos multiplies by deltaTime. Init must run before ChMove or
 * RbMove, since ch and rb are fetched there.
 */
using UnityEngine;

public class PhysicsSpring : MonoBehaviour {

    public float DefaultMoveDownSpeed;
    public float CurrentMoveDownSpeed;
    public float DefaultMoveUpSpeed;
    public float CurrentMoveUpSpeed;
    public bool JumpUpOrJumpDown = false;
    
    public float MoveUpPercentage;
    public float MoveDownPercentage;

    public float MixMoveUpSpeed;
    public float MaxMoveDownSpeed;

    public CharacterController ch;
    public Rigidbody rb;

    public void Init() {
        if(GetComponent<CharacterController>() != null) {
            ch = GetComponent<CharacterController>();
        }
        if (GetComponent<Rigidbody>() != null) {
            rb = GetComponent<Rigidbody>();
        }
    }

    public void SetDefaultMoveSpeed(float speed, float currentDownSpeed = 0) {

        DefaultMoveDownSpeed = speed;
        // A zero argument means "use a third of the default"; speed 9 with no second argument
        // gives a current down speed of 3.
        CurrentMoveDownSpeed = currentDownSpeed == 0 ? DefaultMoveDownSpeed / 3.0f : currentDownSpeed;
        DefaultMoveUpSpeed = DefaultMoveDownSpeed;
        CurrentMoveUpSpeed = DefaultMoveUpSpeed;

    }
    public void SetCurrentMoveSpeed(bool IsUpOrDown) {

        //小于 判断往上往下，乘以百分比 true为往上 false 为往下

        if (IsUpOrDown) {
            // Repeated calls compound: an up speed of 10 with MoveUpPercentage 0.9 becomes 9, then
            // 8.1. Once it drops below MixMoveUpSpeed the jump flag is cleared, but the speed
            // itself is not reset here.
            CurrentMoveUpSpeed *= MoveUpPercentage;
            if(CurrentMoveUpSpeed < MixMoveUpSpeed) {
                JumpUpOrJumpDown = false;           
            }
        } else {
            CurrentMoveDownSpeed *= MoveDownPercentage;
            // Down speed grows by MoveDownPercentage per call but is clamped at MaxMoveDownSpeed.
            if(CurrentMoveDownSpeed > MaxMoveDownSpeed) {
                CurrentMoveDownSpeed = MaxMoveDownSpeed;
            }
        }

    }

    public void SetInitMoveSpeed() {
        CurrentMoveDownSpeed = DefaultMoveDownSpeed / 3.0f;
        // Restarts a bounce: down speed returns to a third of the default and up speed starts 10%
        // above it, so a default of 9 gives 3 and 9.9.
        CurrentMoveUpSpeed = DefaultMoveUpSpeed * 1.1f;
    }

    public Vector3 GetPos(bool IsGetJumpUpOrDown) {
        if (IsGetJumpUpOrDown) {
            // Scaling by Time.deltaTime makes the speeds units per second when this is called once
            // per frame.
            return Vector3.up * Time.deltaTime * CurrentMoveUpSpeed;
        }
        return Vector3.down * Time.deltaTime * CurrentMoveDownSpeed;
    }

    public void ChMove(bool IsJumpUpOrDown) {
        if (IsJumpUpOrDown) {
            ch.Move(GetPos(true));
        } else {
            ch.Move(GetPos(false));
        }
    }

    public void RbMove(bool IsJumpUpOrDown) {
        if (IsJumpUpOrDown) {
            // The same frame-scaled displacement is passed to AddForce as a force, using
            // AddForce's default force mode.
            rb.AddForce(GetPos(true));
        } else {
            rb.AddForce(GetPos(false));
        }
    }

    public void TransMove(bool IsJumpUpOrDown) {
        if (IsJumpUpOrDown) {
            transform.position += GetPos(true);
        } else {
            transform.position += GetPos(false);
        }
    }

}
