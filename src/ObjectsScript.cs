/*
 * Breakable object that reacts to the hero touching it. A hero that is sliding, has DepleteCoinBar
 * set, or has Shield on its first child's PowerUps breaks it through Die. Die awards Score, plays
 * a sound, spawns a particle effect chosen by ObjectType and destroys the parent object. Any other
 * contact only plays a "Hit" animation. When the hero leaves, its jump or run animation is
 * restored, through PetManeger when DepleteCoinBar is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectsScript : MonoBehaviour
{
    /// <summary>
    /// Picks the break effect: 1 is the barrel, 2 the pot and 3 the crate particle prefab, all
    /// taken from CameraMovement.instance.
    /// </summary>
    public int ObjectType;
    public int Score = 15;

    private GameObject clone;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {

    }

    public void Die(GameObject col)
    {
        col.gameObject.GetComponent<PlayerMovement>().ScoreCount += Score;
        // Turning the collider off stops further collision events while the object is torn down.
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(11);
        transform.GetChild(0).gameObject.SetActive(false);

        if (ObjectType == 1)
        {
            clone = Instantiate(CameraMovement.instance.BarrelParticle, transform.position, Quaternion.identity);

        }

        if (ObjectType == 2)
        {
            clone = Instantiate(CameraMovement.instance.PotParticle, transform.position, Quaternion.identity);

        }

        if (ObjectType == 3)
        {
            clone = Instantiate(CameraMovement.instance.CrateParticle, transform.position, Quaternion.identity);

        }

        // The spawned effect removes itself after one second.
        Destroy(clone.gameObject, 1f);
        // Destroying the parent also removes this object with it.
        Destroy(transform.parent.gameObject);
    }

    void OnCollisionEnter2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "Hero")
        {
            if (Col.gameObject.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy || Col.gameObject.GetComponent<PlayerMovement>().DepleteCoinBar || Col.transform.GetChild(0).GetComponent<PowerUps>().Shield)
            {
                Die(Col.gameObject);

            }
            else
            {
                GetComponent<Animator>().Play("Hit");
            }
        }
    }



    void OnCollisionExit2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "Hero")
        {
            // A jumping hero gets the jump animation, and the run animation plays only when the
            // hero is not jumping, sliding or against a wall.
            if (Col.gameObject.GetComponent<PlayerMovement>().Jumped == true)
            {
                Debug.Log("New");
                if (Col.gameObject.GetComponent<PlayerMovement>().DepleteCoinBar == true)
                {
                    PetManeger.PetJumpAnim();
                }
                else
                {
                    Col.gameObject.GetComponent<PlayerMovement>().anim.Play("Jump_2");
                }
            }
            else if (Col.gameObject.GetComponent<PlayerMovement>().Jumped == false && Col.gameObject.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy == false && Col.gameObject.GetComponent<PlayerMovement>().WallDetector.activeInHierarchy == false)
            {
                if (Col.gameObject.GetComponent<PlayerMovement>().DepleteCoinBar == true)
                {
                    PetManeger.PetRunAnim();
                }
                else
                {
                    Col.gameObject.GetComponent<PlayerMovement>().anim.Play("Run-3");
                }
            }

            // Turns on the first child of the hero's second child on every exit by the hero.
            Col.gameObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        }
    }
}
