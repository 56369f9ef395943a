/*
 * Carries the hero between checkpoints. Entering the trigger parents the hero to the platform,
 * sets the hero's Stopped flag and sets Ready, and from then on Update moves the platform around
 * CheckPoints in a loop. When DropDown is set, a coroutine waits and then turns the platform into
 * a falling physics body, releasing the hero if it is still riding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float Speed;
    public float DropDownTime;
    public Transform[] CheckPoints;
    public bool Ready;
    public bool DropDown;
    GameObject Player;

    /// <summary>
    /// Index of the checkpoint now targeted, moved forward by Update each time the platform
    /// arrives.
    /// </summary>
    [HideInInspector]public int CurrentPoint;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at 1 makes the first leg head for the second checkpoint, which suits a platform
        // placed at the first one.
        CurrentPoint = 1;
    }

    IEnumerator DropDownProcess()
    {
        // Real-time wait, so Time.timeScale does not change the delay.
        yield return new WaitForSecondsRealtime(DropDownTime);
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;

        // Releases the hero only if it is still parented here; both colliders are disabled so the
        // falling platform stops touching it.
        if(Player.transform.parent == transform)
        {
            Player.transform.parent = null;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
            Player.transform.GetComponent<PlayerMovement>().Stopped = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Ready == true)
        {
            if(DropDown == true)
            {
                StartCoroutine(DropDownProcess());
            }

            transform.position = Vector2.MoveTowards(transform.position, CheckPoints[CurrentPoint].position, Speed * Time.deltaTime);
            // Keeps child 0 at the platform's own position.
            transform.GetChild(0).transform.position = transform.position;

            // MoveTowards lands exactly on the target once it is within one step, so this check is
            // reached; with three checkpoints the targets run 1, 2, 0, 1 and so on.
            if (transform.position == CheckPoints[CurrentPoint].position)
            {
                if (CurrentPoint >= CheckPoints.Length - 1)
                {
                    CurrentPoint = 0;
                }
                else
                {
                    CurrentPoint++;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<Collider2D>().gameObject.tag == "Hero")
        {
            Player = col.gameObject;
            col.transform.GetComponent<PlayerMovement>().Stopped = true;

            if(col.transform.GetComponent<PlayerMovement>().DepleteCoinBar)
            {
                PetManeger.PetIdleAnim();
            }
            else
            {
                col.transform.GetComponent<PlayerMovement>().anim.Play("Idle");
            }
                
            Ready = true;
            // Parenting makes the hero follow the platform's movement.
            col.gameObject.transform.parent = transform;
        }
    }
    
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.GetComponent<Collider2D>().gameObject.tag == "Hero")
        {
            // Set again every frame while the hero overlaps the trigger.
            col.transform.GetComponent<PlayerMovement>().Stopped = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.GetComponent<Collider2D>().gameObject.tag == "Hero")
        {
            col.transform.GetComponent<PlayerMovement>().Stopped = false;
            // Unparenting stops the hero following the platform.
            col.gameObject.transform.parent = null;
        }
    }
}
