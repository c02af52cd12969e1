/*
 * Moves this enemy horizontally toward and past x = 0: one starting at negative x heads right,
 * otherwise left, and it faces that way. Start and OnEnable repeat the choice, so a re-enabled
 * object picks its direction from its new position. It moves one unit per second only while the
 * player is higher, starting SoulMove if it is not already playing.
 */
using UnityEngine;

public class Soul_Enemy : F_Enemy_Status
{
    private Vector3 direction;
    public override void Start()
    {
        base.Start();
        if (transform.position.x < 0)
        {
            direction = Vector3.right;
        }
        else
        {
            direction = Vector3.left;
        }
        transform.forward = direction;

    }
    public override void OnEnable()
    {
        base.OnEnable();
        if (transform.position.x < 0)
        {
            direction = Vector3.right;
        }
        else
        {
            direction = Vector3.left;
        }
        transform.forward = direction;
    }

    public override void Update()
    {
        if (StaticManager.Instance.PlayerSystem.transform.position.y > transform.position.y)
        {
            transform.position += direction * Time.deltaTime;

            if (!StaticManager.Instance.SoundManager_Instance.IsPlaying(SoundName.SoulMove))
            {
                StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.SoulMove, false);
            }
        }
    }
}
