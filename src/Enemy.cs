/*
 * Sets up a 2D enemy's physics and starting animation, and moves it sideways each frame only when
 * it is a walker and WalkReady is true.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public enum AnimType
    {
        Jump,
        Walk,
        Idle
    }

    public float EnemySpeed;
    public bool WalkReady = false;
    public AnimType SelectedAnim = AnimType.Jump;

    // Start is called before the first frame update
    void Start()
    {
        // Rotation is frozen, gravity is removed and continuous collision is used, so the body
        // neither spins nor falls on its own.
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        switch (SelectedAnim)
        {
            case AnimType.Jump:
                gameObject.GetComponent<Animator>().Play(Animator.StringToHash("Jump"));
                break;
            case AnimType.Walk:
                gameObject.GetComponent<Animator>().Play(Animator.StringToHash("Walk"));
                break;
            case AnimType.Idle:
                gameObject.GetComponent<Animator>().Play(Animator.StringToHash("Idle"));
                break;
        }

        // Non-walking enemies hide their last child object; walkers keep it.
        if (SelectedAnim != AnimType.Walk)
        {
            gameObject.transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // WalkReady starts false and nothing in this class sets it, so a walker stands still until
        // other code sets it true. It then moves EnemySpeed units per second along its local x
        // axis, and a negative speed moves it the other way.
        if (SelectedAnim == AnimType.Walk && WalkReady)
        {
            transform.Translate(new Vector2(EnemySpeed * Time.deltaTime, 0));
        }
    }
}
