/*
 * Base enemy behaviour. Each time it is enabled it resets health and speed. Each trigger hit from
 * a player bullet costs one health point, and at zero the enemy counts the kill by its kind,
 * shrinks away and hands itself to the enemy recycler. Touching the player does no damage here. It
 * plays a sound and sets the player's injury flag, unless a shield timer, an active prop or an
 * injury already in progress stops it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 敌人父类
/// </summary>
public class F_Enemy_Status : MonoBehaviour
{
    public new EnemyName name;
    public RolesStatus status;
    public bool IsDead;
    //巡逻的左右边界
    public float LMaxX;
    public float RMaxX;

    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        // OnEnable runs on every enable, so a reused enemy starts alive with full health. Without
        // clearing IsDead here, OnTriggerEnter would return early and ignore every hit.
        IsDead = false;
        status.CurrentHealth = status.MaxHealth;
        status.CurrentMoveSpeed = status.DefaultMoveSpeed;
    }

    public virtual void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (IsDead)
        {
            return;
        }
        if (other.tag.Equals(Tags.PlayerBullet))
        {
            // Each bullet takes one point. With MaxHealth 3, the third bullet brings CurrentHealth
            // to 0 and calls Dead. A value already at or below 0 also dies on its next hit.
            status.CurrentHealth--;
            if (status.CurrentHealth <= 0)
            {
                Dead();
            }
        }
        else if (other.tag.Equals(Tags.Player))
        {
            //护盾或火箭、翅膀飞行中不受伤
            if (StaticManager.Instance.GameMainData_Instance.protectionCover.CurrentRemainingTime > 0 ||
                StaticManager.Instance.GameMainData_Instance.usePropStatus != PlayerUserPropStatus.None ||
                StaticManager.Instance.Player_Status_Instance.IsBeInJured)
            {
                return;
            }
            StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.triggerEnemy, false);
            StaticManager.Instance.Player_Status_Instance.IsInvokeBeInJured = true;
        }
    }

    /// <summary>
    /// 被子弹打死，按种类计数后回收
    /// </summary>
    private void Dead()
    {
        // IsDead is set before the 0.3 s shrink starts, so bullets landing during the tween return
        // early and the kill is not counted twice.
        IsDead = true;
        switch (name)
        {
            case EnemyName.Fly: StaticManager.Instance.GameMainData_Instance.KillFlyEnemyNum++; break;
            case EnemyName.Bird: StaticManager.Instance.GameMainData_Instance.KillBirdEnemyNum++; break;
            case EnemyName.UFO: StaticManager.Instance.GameMainData_Instance.KillUFOEnemyNum++; break;
        }
        transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
        {
            StaticManager.Instance.EnemyCreateAndRecycle_Instance.Recycle(gameObject);
        });
    }
}
