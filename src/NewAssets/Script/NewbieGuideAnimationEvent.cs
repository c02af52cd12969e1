/*
 * Public hooks for a guide sequence: one fills a slider to 1 over 2.5 seconds at a steady rate,
 * and the others play the shoot and wing sounds or stop the wing sound.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NewbieGuideAnimationEvent : MonoBehaviour {

    public Slider wingBar;

    public void SetWingBarValue() {
        // The tween starts from the slider's current value, so a bar already at 1 stays put.
        DOTween.To(() => { return wingBar.value; }, (p) => { 
            wingBar.value = p;
        },1.0f, 2.5f).SetEase(Ease.Linear);
    }

    public void PlayAttackSound() {
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.shoot, false);
    }

    public void PlayWingSound() {
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.Wing,true);
    }

    public void StopWingSound() {
        StaticManager.Instance.SoundManager_Instance.StopSound(SoundName.Wing, 0.5f);
    }

}
