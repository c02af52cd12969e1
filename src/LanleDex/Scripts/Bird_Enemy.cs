/*
 * A bird enemy that moves left or right at its status speed, starting in a random direction. When
 * it passes LMaxX or RMaxX, it stops, reverses, and turns to face the new direction over one
 * second. It resumes moving after a random pause.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Bird_Enemy : F_Enemy_Status
{
    private Vector3 dir;
    private bool IsMove;

    public override void Start()
    {
        base.Start();
        name = EnemyName.Bird;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        dir = Random.Range(0, 2) == 0 ? Vector3.left : Vector3.right;
        IsMove = true;

        // Sets the facing 0.05 seconds after enable rather than on the same frame.
        StartCoroutine(WaitInvoke());
    }

    IEnumerator WaitInvoke()
    {
        yield return new WaitForSeconds(.05f);
        transform.forward = dir;
    }
    public override void Update()
    {
        base.Update();
        if (!IsDead)
        {
            if (IsMove)
            {
                transform.position += status.CurrentMoveSpeed * dir * Time.deltaTime;
            }

            if (transform.position.x < LMaxX || transform.position.x > RMaxX)
            {
                // Clearing IsMove makes the turn start only once per boundary crossing, even
                // though the bird stays outside the bounds while paused.
                if (IsMove)
                {
                    IsMove = false;
                    StartCoroutine(Rotation());
                }
            }

        }
    }

    IEnumerator Rotation()
    {
        // The integer overload of Random.Range excludes the maximum, so the pause is 2, 3 or 4
        // seconds.
        float ran = Random.Range(2, 5);
        dir *= -1;
        DOTween.To(() => transform.forward, (p)=>
        {
            transform.forward = p;
        }, dir, 1);
        yield return new WaitForSeconds(ran);

        IsMove = true;
        yield return null;
    }
}
