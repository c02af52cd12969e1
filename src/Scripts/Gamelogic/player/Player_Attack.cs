/*
 * Fires player bullets when a left-hand or right-hand raise event arrives, or while Space is held
 * in the Windows editor. The IsAttack flag limits the fire rate: each shot clears it and a
 * coroutine sets it back every 0.3 seconds. Each shot takes a bullet from the object pool and aims
 * it at the first active enemy within 10 units. If there is none, it passes 0 to SetDirection,
 * then plays the shot sound. Nothing fires while the player is injured or before the game has
 * started.
 */
using System.Collections;
using UnityEngine;

public class Player_Attack : MonoBehaviour {
    [HideInInspector]
    public GameObject Bullet;
    public float BulletAttackAngle;
    public bool IsAttack; //使否可以发射子弹
    private GameObject tmpBullet;
    private GameObject tmpEnemy;
    private GameObject tmpVisitEnemy;

    private void Start() {
        // Loaded once; its name is the pool key passed to Create for every shot.
        Bullet = StaticManager.Instance.ResourcesManager_Instance.GetResource(ResourceName.Player_Bullet);

        StartCoroutine(SetIsAttack());
        // Armed at once so the first shot doesn't wait for the first 0.3-second tick.
        IsAttack = true;

        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.LiftLeftHands, new _EventValue(LeftHandsUpCreateBullet));
        StaticManager.Instance.EventManager_Instance.AddListener(EventEnum.LiftRightHands, new _EventValue(RightHandsUpCreateBullet));
    }

    private void Update() {
        // Dispatches every frame while Space is held, so the IsAttack cooldown is what spaces the
        // shots.
        if (Input.GetKey(KeyCode.Space) && Application.platform == RuntimePlatform.WindowsEditor) {
            StaticManager.Instance.EventManager_Instance.DispatchListener(EventEnum.LiftRightHands, null);
        }
    }

    private IEnumerator SetIsAttack() {
        while (true) {
            // The tick is not reset by firing, so a shot just before a tick can be followed by
            // another right after it: the gap between shots is 0 to 0.3 seconds.
            yield return new WaitForSeconds(0.3f);
            IsAttack = true;
        }
    }

    /**创建左手子弹*/
    private void LeftHandsUpCreateBullet(object ob) {
        BulletFollowEnemyAttack();
    }

    /**创建右手子弹*/
    private void RightHandsUpCreateBullet(object ob) {
        BulletFollowEnemyAttack();
    }

    /**子弹追踪敌人*/
    private void BulletFollowEnemyAttack() {
        if (!StaticManager.Instance.Player_Status_Instance.IsBeInJured) {
            if (IsAttack && StaticManager.Instance.GameMainData_Instance.IsStartGame) {
                // Cleared so a target found for the previous shot is never reused.
                tmpEnemy = null;

                tmpBullet = StaticManager.Instance.GameObjectPool_Instance.Create(Bullet.name, Bullet, (transform.position + Vector3.up), Quaternion.identity);

                tmpBullet.transform.parent = StaticManager.Instance.PedalCreateAndRecycle_Instance.pool.transform;

                if (StaticManager.Instance.EnemyCreateAndRecycle_Instance.EnemyObj.Count > 0) {
                    for (int i = 0; i < StaticManager.Instance.EnemyCreateAndRecycle_Instance.EnemyObj.Count; i++) {
                        tmpVisitEnemy = StaticManager.Instance.EnemyCreateAndRecycle_Instance.EnemyObj[i];
                        // Takes the first match in list order, not the nearest enemy. Distance is
                        // measured from the spawn point one unit above the player.
                        if (tmpVisitEnemy.activeSelf && (Vector3.Distance(tmpBullet.transform.position, tmpVisitEnemy.transform.position) < 10f)) {
                            tmpEnemy = tmpVisitEnemy;
                            break;
                        }
                    }
                }

                if (tmpEnemy == null) {
                    tmpBullet.GetComponent<Player_Bullet_Move>().SetDirection(0);
                }
                else {
                    // The raw offset to the enemy is passed without normalising.
                    tmpBullet.GetComponent<Player_Bullet_Move>().SetDirection((tmpEnemy.transform.position - tmpBullet.transform.position));
                }

                    PlaySound();

                    IsAttack = false;
            }
        }
    }

    /**发射子弹音效播放*/
    private void PlaySound() {
        StaticManager.Instance.SoundManager_Instance.PlaySound(SoundName.shoot, false);
    }
}
