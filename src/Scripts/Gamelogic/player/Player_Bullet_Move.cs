/*
 * Moves a pooled bullet in a straight line each physics step while spinning it, and returns it to
 * the object pool when it touches an Enemy-tagged trigger or leaves the main camera's viewport.
 */
using UnityEngine;

public class Player_Bullet_Move : MonoBehaviour {

    public float MoveSpeed;
    public Vector3 MoveDirection = Vector3.up;
    private Vector3 ViewPosition;

    public void SetDirection(float angle) {
        // Rotates up around Z: an angle of 90 gives (-1, 0, 0), so positive angles turn the bullet
        // to the left.
        Quaternion rotationY = Quaternion.Euler(Vector3.forward * angle);
        MoveDirection = (rotationY * Vector3.up).normalized;

        transform.forward = MoveDirection;
    }

    public void SetDirection(Vector3 direction) {
        MoveDirection = direction.normalized;

        transform.forward = MoveDirection;
    }

    private void FixedUpdate() {
        transform.position += MoveDirection * MoveSpeed * Time.deltaTime;
        // These add spin after the move; they change rotation only, and MoveDirection stays as
        // SetDirection left it.
        transform.eulerAngles += Vector3.right * 5.0f;
        transform.eulerAngles += Vector3.forward * 45.0f;

        RecycleBullet();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Enemy")) {
            Recycle();
        }
    }

    private void Recycle()
    {
        StaticManager.Instance.GameObjectPool_Instance.recycle(gameObject);
    }

    private void RecycleBullet()
    {
        ViewPosition = Camera.main.WorldToViewportPoint(transform.position);
        if (ViewPosition.x > 1 || ViewPosition.x < 0 || ViewPosition.y > 1 || ViewPosition.y < 0)
        {
            StaticManager.Instance.GameObjectPool_Instance.recycle(gameObject);
        }
    }
}
