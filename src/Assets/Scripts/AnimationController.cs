/*
 * Drives an Animator through bool parameters and keeps one parameter on at a time: PlayAnim
 * switches off the last one it set, switches on the new one and records it.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    public Animator animator;
    public string currentAnim = "Idle";

    public void Start() {
        animator = GetComponentInChildren<Animator>();
    }

    public void OnEnable() {
        currentAnim = "Idle";
    }

    public void PlayAnim(string animatorName) {
        // Clearing before setting means replaying the current name still leaves it true.
        animator.SetBool(currentAnim, false);
        animator.SetBool(animatorName, true);
        currentAnim = animatorName;        
    }

    public void CancleAnim(string name) {
        animator.SetBool(name, false);
    }

}
