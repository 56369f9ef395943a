/*
 * Handles every trigger kind from one component and picks the behaviour by this object's tag, its
 * name and its parent's tag. Springs launch the hero. Walls (LeftCollider) and children of a
 * "Static" parent stop the hero, freeze the camera and play hit animations unless the hero is
 * sliding, shielded or in DepleteCoinBar mode. Pickups (Shield, Magnet, 2x, Health) apply their
 * effect and destroy themselves. Exit and destruction clear PlayerMovement.Stopped and restore
 * running or jumping animations. The hero is expected to have PowerUps on child 0 and an object at
 * child 1's child 0 that is hidden while blocked.
 */
using UnityEngine;

public class TriggerHandler : MonoBehaviour {
    private GameObject pet;
    private bool touched;
    /// <summary>
    /// The hero currently blocked by this wall; set on enter and stay, cleared on any exit, and
    /// used by Update and OnDestroy.
    /// </summary>
    private GameObject Player;
    /// <summary>
    /// Turned on just before the wall destroys itself, after which OnTriggerStay2D no longer
    /// re-stops the hero.
    /// </summary>
    public bool Ahead;
    /// <summary>
    /// Filled in Start only when this object is named "EnemyTrigger", using the Enemy on the
    /// parent.
    /// </summary>
    public Enemy Obj;
    void Start () {
        if (this.gameObject.tag =="LeftCollider") {
            // A kinematic body is not moved by forces or contacts, so the hero pushing into the
            // wall cannot shove it.
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            this.gameObject.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        }
        if (this.gameObject.name == "EnemyTrigger") {
            Obj = this.transform.parent.GetComponent<Enemy>();
        }
        if (this.transform.parent != null && this.transform.parent.tag == "Static")
        {
            // Shifts triggers under a "Static" parent 0.755 units left in local space, once, when
            // the component starts.
            transform.Translate(-0.755f, 0, 0);
        }
    }

    void Update() {
        if (Player != null)
        {
            if (this.gameObject.tag == "LeftCollider")
            {
                // Removes the wall once the hero is more than 5 units past it: with the wall at x
                // 10, a hero at 15.1 destroys it, and one at exactly 15 does not. Destroying it
                // runs OnDestroy, which releases the hero.
                if (Player.transform.position.x > this.transform.position.x + 5)
                {
                    Ahead = true;
                    Destroy(this.gameObject);
                }
            }
        }
       
    }

    void OnDestroy() {
        if (Player != null)
        {
            // Releases the hero so it does not stay stopped after the wall is removed while still
            // touching it.
            Player.GetComponent<PlayerMovement>().Stopped = false;
        }
    }


   
  
    void OnTriggerEnter2D(Collider2D col){
        // Only a live hero counts. The tag checks below are separate ifs, so one trigger can run
        // more than one branch.
        if (col.gameObject.tag == "Hero" && col.GetComponent<PlayerMovement>().Alive){
            if (this.gameObject.tag == "Spring"){
                // Springs only fire when the hero's centre is level with or above the spring.
                // Velocity is zeroed before the fixed (0, 25) launch, so the jump does not depend
                // on the incoming fall speed.
                if (col.transform.position.y >=this.transform.position.y ){
                    col.GetComponent<Animator>().Play(Animator.StringToHash("Run-3"));
                    col.GetComponent<Animator>().Play(Animator.StringToHash("Jump_2"));
                    this.GetComponent<Animator>().Play(Animator.StringToHash("In_action"));
                    col.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(12);
                    col.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 25);
                }
            }
            if (this.transform.parent != null)
            {
                if (this.transform.parent.tag == "Static")
                {
                    // A "Static" obstacle is killed through its first child when the hero is in
                    // DepleteCoinBar mode or shielded. Otherwise a hero that is not sliding is
                    // stopped, the camera freezes and both play hit animations. A sliding,
                    // unshielded hero passes with neither effect.
                    if (col.GetComponent<PlayerMovement>().DepleteCoinBar || col.transform.GetChild(0).GetComponent<PowerUps>().Shield)
                    {
                        this.transform.parent.GetChild(0).GetComponent<ObjectsScript>().Die(col.gameObject);
                    }
                    else
                    if (col.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy == false && col.transform.GetChild(0).GetComponent<PowerUps>().Shield == false)
                    {
                        Debug.Log("F");
                        col.GetComponent<PlayerMovement>().Stopped = true;
                        CameraMovement.instance.CamFreeze = true;
                        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(13);
                        col.GetComponent<Animator>().Play(Animator.StringToHash("Wall_Dash"));
                        this.transform.parent.GetChild(0).GetComponent<Animator>().Play(Animator.StringToHash("Hit"));
                    }
                }
            }
           
            if (this.gameObject.tag == "LeftCollider")
            {             
                // A non-sliding hero is always stopped and remembered. In DepleteCoinBar mode the
                // pet idles; otherwise Wall_Dash plays only without a shield, so a shielded hero
                // is stopped silently.
                if (col.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy == false)
                {
                    col.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);  
                    col.GetComponent<PlayerMovement>().Stopped = true;
                    Player = col.gameObject;
                    if (col.GetComponent<PlayerMovement>().DepleteCoinBar)
                    {
                        Debug.Log("Log");
                        PetManeger.PetIdleAnim();
                    }
                    else
                    if (col.transform.GetChild(0).GetComponent<PowerUps>().Shield == false)
                    {
                        Debug.Log("Log");
                        col.GetComponent<PlayerMovement>().Stopped = true;
                        CameraMovement.instance.CamFreeze = true;
                        col.GetComponent<Animator>().Play(Animator.StringToHash("Wall_Dash"));
                        this.transform.parent.GetChild(0).GetComponent<Animator>().Play(Animator.StringToHash("Hit"));                    
                    }
                }
                else if (col.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy)
                {
                    // A sliding hero is only stopped by walls that are not under a "Static" parent
                    // and not named "EnemyTrigger".
                    if (this.transform.parent.tag!="Static" && this.gameObject.name!= "EnemyTrigger")
                    {
                        Debug.Log("Here");
                        col.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                        col.GetComponent<PlayerMovement>().Stopped = true;
                        Player = col.gameObject;
                        if (col.GetComponent<PlayerMovement>().DepleteCoinBar)
                        {
                            
                            PetManeger.PetIdleAnim();
                        }
                        else
                        {
                            col.GetComponent<PlayerMovement>().Stopped = true;                           
                        }
                    }                                       
                }                               
            }

            if (this.gameObject.tag =="Shield")
            {
                DataManeger.OtherAchivements(2);
                // Pickup codes 1, 2 and 3 select shield, magnet and double in PowerUps. Each
                // pickup records achievement code 2 and destroys itself so it applies once.
                col.transform.GetComponentInChildren<PowerUps>().ManageCorutines(1);
                Destroy(this.gameObject);
            }
            if (this.gameObject.tag == "Magnet")
            {
                DataManeger.OtherAchivements(2);
                col.transform.GetComponentInChildren<PowerUps>().ManageCorutines(2);
                Destroy(this.gameObject);
            }
            if (this.gameObject.tag == "2x")
            {
                DataManeger.OtherAchivements(2);
                col.transform.GetComponentInChildren<PowerUps>().ManageCorutines(3);
                Destroy(this.gameObject);
            }
            if (this.gameObject.tag == "Health")
            {
                // Health rises by one only while it is below TotalHealth: 2 of 3 becomes 3, and 3
                // of 3 stays 3.
                if (col.transform.GetComponentInChildren<PlayerMovement>().Health < col.transform.GetComponentInChildren<PlayerMovement>().TotalHealth) {
                    col.transform.GetComponentInChildren<PlayerMovement>().Health++;
                }
                DataManeger.OtherAchivements(2);
                Destroy(this.gameObject);
                // Destroy takes effect at the end of the frame, so this line still runs and the
                // bar shows Health divided by TotalHealth.
                col.transform.GetComponentInChildren<PlayerMovement>().HealthBar.fillAmount = col.transform.GetComponentInChildren<PlayerMovement>().Health / col.transform.GetComponentInChildren<PlayerMovement>().TotalHealth;
            } 

            // Any hero entry into a trigger that has an Enemy set marks that enemy ready to walk.
            if (Obj != null) {
                Obj.WalkReady = true;
                
            }
        }     
   }

    void OnTriggerStay2D(Collider2D col)
    {
            // Runs every physics step while the hero overlaps a wall that is not an enemy trigger,
            // re-applying the stop so the hero stays blocked until it exits or the wall is
            // destroyed.
            if (col.gameObject.tag == "Hero") { 
                if (this.gameObject.name != "EnemyTrigger"  && this.gameObject.tag =="LeftCollider"){
                    if (this.transform.parent.tag == "Static"){
                        this.transform.parent.GetChild(0).GetComponent<Animator>().Play(Animator.StringToHash("Hit"));
                    }

                    if (Ahead == false) {
                        if (col.GetComponent<PlayerMovement>().SlideDetector.activeInHierarchy == false) {
                            Player = col.gameObject;
                            col.GetComponent<PlayerMovement>().Stopped = true;
                            // The pet idles only while grounded in DepleteCoinBar mode. Wall_Dash
                            // replays only when the hero is grounded, not in that mode, has its
                            // WallDetector inactive and is unshielded.
                            if (col.GetComponent<PlayerMovement>().DepleteCoinBar && col.GetComponent<PlayerMovement>().Jumped == false)
                            {
                                PetManeger.PetIdleAnim();
                            }
                            else
                            if (col.GetComponent<PlayerMovement>().DepleteCoinBar == false && col.GetComponent<PlayerMovement>().Jumped == false && col.GetComponent<PlayerMovement>().WallDetector.activeInHierarchy == false && col.transform.GetChild(0).GetComponent<PowerUps>().Shield == false)
                            {
                                col.GetComponent<PlayerMovement>().anim.Play(Animator.StringToHash("Wall_Dash"));
                            }
                          }
                        
                    }
                } 
                
            }
    
    }

    void OnTriggerExit2D(Collider2D col)
    {
        Debug.Log("dw");
        // Cleared for any collider leaving, not only the hero.
        Player = null;
        if (col.gameObject.tag == "Hero"){
            if (this.transform.parent!=null)
            {
                if (this.transform.parent.tag == "Static")
                {
                    // A "Static" obstacle goes back to Idle once the hero leaves.
                    this.transform.parent.GetChild(0).GetComponent<Animator>().Play(Animator.StringToHash("Idle"));
                }
            }

            if (this.gameObject.name!="EnemyTrigger" && this.gameObject.tag == "LeftCollider") {
                // A hero leaving mid-jump gets a jump animation; a grounded hero with WallDetector
                // inactive gets a run animation. In DepleteCoinBar mode the pet plays it instead.
                if (col.GetComponent<PlayerMovement>().Jumped == true)
                {
                    if (col.GetComponent<PlayerMovement>().DepleteCoinBar)
                    {
                        PetManeger.PetJumpAnim();
                    }
                    else
                    {
                        col.GetComponent<PlayerMovement>().anim.Play(Animator.StringToHash("Jump_2"));
                    }
                }
                else
                if (col.GetComponent<PlayerMovement>().Jumped == false && col.GetComponent<PlayerMovement>().WallDetector.activeInHierarchy == false)
                {
                    if (col.GetComponent<PlayerMovement>().DepleteCoinBar)
                    {
                        PetManeger.PetRunAnim();
                    }
                    else
                    {
                        col.GetComponent<PlayerMovement>().anim.Play(Animator.StringToHash("Run-3"));
                    }
                }

                // Undoes the enter step: the object hidden at child 1's child 0 is shown again and
                // the hero may move.
                col.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);          
                col.GetComponent<PlayerMovement>().Stopped = false;
                if (pet!=null){
                    col.transform.parent.GetComponent<PlayerMovement>().Stopped = false;
                }
            }
        }
    }
}
