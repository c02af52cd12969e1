/*
 * A pedal that slides sideways between LeftOffset and RightOffset at a speed rolled on each
 * enable, and reverses after bumping another pedal. A bump pauses movement. After 0.3 s OpenMove
 * flips the direction and resumes, and after a further 0.3 s OpenInvoke lets the next bump count,
 * so a lingering contact does not retrigger at once.
 */
using UnityEngine;
using DG.Tweening;
public class Move_Pedal : F_Pedal_Status
{
    private int random;
    public Vector3 v3;
    [Range(-10, 0)]
    public float LeftOffset;
    [Range(0, 10)]
    public float RightOffset;
    float MoveSpeed;
    [Range(0,10)]
    public float MixMoveSpeed;
    [Range(0, 10)]
    public float MaxMoveSpeed;
    public bool IsLeftOrRightMove;
    bool IsMove;
    private Transform my_Transform;
    bool IsInvoke;
    // Start is called before the first frame update
    void Start()
    {
        PedalName = "Move";
        my_Transform = transform;
    }
    public override void OnEnable()
    {
        base.OnEnable();
        // The float Random.Range can return either end of the range. The direction is a coin flip
        // from the int overload, which excludes 2.
        MoveSpeed = Random.Range(MixMoveSpeed, MaxMoveSpeed);
        random = Random.Range(0, 2);
        IsLeftOrRightMove = random == 0 ? false : true;
        v3 = IsLeftOrRightMove == false ? Vector3.left : Vector3.right;
        IsInvoke = true;
        IsMove = true;

    }
    private void Update()
    {
        AddForcePedalMove();
    }
    private void AddForcePedalMove()
    {
        if (!IsMove)
        {
            return;
        }
        // The pedal is clamped back to the edge and sent the other way; for example, reaching x -4
        // with LeftOffset at -4 turns it rightward.
        if (my_Transform.position.x <= LeftOffset)
        {
            my_Transform.position = new Vector3(LeftOffset, my_Transform.position.y, my_Transform.position.z);
            IsLeftOrRightMove = true;
        }
        else if (my_Transform.position.x >= RightOffset)
        {
            my_Transform.position = new Vector3(RightOffset, my_Transform.position.y, my_Transform.position.z);
            IsLeftOrRightMove = false;
        }
        v3 = IsLeftOrRightMove == false ? Vector3.left : Vector3.right;
        my_Transform.Translate(v3 * MoveSpeed * Time.deltaTime);
    }

    public override void SpecialFunction()
    {
        base.SpecialFunction();
    }
    public override void OnCollisionEnter(Collision other)
    {
        base.OnCollisionEnter(other);
        if (IsMove && IsInvoke)
        {
            if (other.collider.tag.Equals("Pedal"))
            {
                IsInvoke = false;
                IsMove = false;
                Invoke(nameof(OpenMove), .3f);
            }
        }
    }
    /// <summary>
    /// Uses the same handling as OnCollisionEnter, so a contact that still lasts after OpenInvoke
    /// reopens IsInvoke triggers another reversal.
    /// </summary>
    public void OnCollisionStay(Collision other)
    {
        if (IsMove&&IsInvoke)
        {
            if (other.collider.tag.Equals("Pedal"))
            {
                IsMove = false;
                IsInvoke = false;
                Invoke(nameof(OpenMove), .3f);
            }
        }

    }
    private void OpenMove()
    {
        IsMove = true;
        IsLeftOrRightMove = !IsLeftOrRightMove;
        Invoke(nameof(OpenInvoke),.3f);

    }
    private void OpenInvoke()
    {
        IsInvoke = true;
    }
}
