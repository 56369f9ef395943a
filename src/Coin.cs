/*
 * Handles a collectible coin: crediting the player, bouncing off layer 8 when Jumping is set,
 * being pulled toward the player by a magnet, and removing itself. Collection updates coins, score
 * and the coin bar on PlayerMovement, then plays the CoinDestroy animation and a sound. The
 * Counted flag ensures each coin is credited only once, whether it is touched or pulled in by the
 * magnet.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	public float JumpPower = 2;
	public int Value = 1;
	public int Score = 10;
	public bool Jumping;
	public bool magnetAcitve;
	public bool AnimActive;
	public bool Counted;
	public float speedMagnet;
	
	/// <summary>
	/// Hash of the Destroy animator state, computed once for each instance.
	/// </summary>
	int DestroyHash = Animator.StringToHash( "Destroy" );
	
	Animator Anim;

    GameObject Clone;
    GameObject Particle;

    GameObject Player;

	/// <summary>
	/// Trigger mode is switched on only for jumping coins. The magnet target is the third child of
	/// the object named Player.
	/// </summary>
	void Start(){

		if( Jumping ) {
			gameObject.GetComponent<Collider2D>().isTrigger = true;
		}
		Anim = gameObject.GetComponent<Animator>();
        Player = GameObject.Find("Player").transform.GetChild(2).gameObject;
		// Turns off collisions between layer 12 and layers 10 and 11.
		Physics.IgnoreLayerCollision(12, 10, true);
        Physics.IgnoreLayerCollision(12, 11);
    }
	void Update(){
        Physics.IgnoreLayerCollision(12, 10);
        Physics.IgnoreLayerCollision(12, 11);

        // The flag is set by magnetActive, so after the first call the coin keeps moving every
        // frame at the stored speed.
        if (magnetAcitve == true)
        {
            magnetActive(speedMagnet);
        }

        // Flies Particle toward CoinTarget at 25 units per second. Particle and coin are destroyed
        // once the particle is at or left of the target's x and no more than 0.4 below its y.
        if (AnimActive == true) {
            Particle.transform.position = Vector2.MoveTowards(Particle.transform.position, CameraMovement.instance.CoinTarget.position, 25* Time.deltaTime);
            if (Particle.transform.position.x <= CameraMovement.instance.CoinTarget.position.x)
            {
                if (CameraMovement.instance.CoinTarget.position.y - 0.4f <= Particle.transform.position.y)
                {
                    AnimActive = false;
                    Destroy(Particle);
                    Destroy(gameObject);
                }
            }
        }
	}
	void OnTriggerEnter2D( Collider2D col ) {
		// Landing on layer 8 resets the velocity to a straight upward JumpPower, so every bounce
		// reaches the same height.
		if( col.gameObject.layer == 8 && Jumping ) {
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody2D>().velocity += ( JumpPower * Vector2.up );
		}
		if( col.gameObject.tag == "Hero" ) {
			PlayerMovement Plr = col.gameObject.GetComponent<PlayerMovement>();
			// With power2x the coin counts double. Value 1 adds 2 coins but still only Score 10.
			// CoinsCollected grows only while DepleteCoinBar is false.
			if(col.gameObject.transform.GetComponentInChildren<PowerUps>().power2x && Counted == false){
				Plr.CoinsCount += Value*2;
                if (Plr.DepleteCoinBar == false)
                {
                    Plr.CoinsCollected += Value*2;
                }

                Counted = true;
				Plr.ScoreCount += Score;
				Plr.PowerManeger();
				Plr.CoinsText.text = " "+Plr.CoinsCount;
				GetComponent<Animator>().Play(Animator.StringToHash("CoinDestroy"));
				// The 0.4 s delay lets CoinDestroy play before the object is removed.
				Destroy( gameObject ,0.4f); 
                magnetAcitve = false;
			}
			else if(col.gameObject.transform.GetComponentInChildren<PowerUps>().power2x == false && Counted == false){
				Plr.CoinsCount += Value;

                if (Plr.DepleteCoinBar == false)
                {
                    Plr.CoinsCollected += Value;
                }

                Counted = true;
				Plr.ScoreCount += Score;	
				Plr.CoinsText.text = " "+Plr.CoinsCount;
				Plr.PowerManeger();
                if( Jumping ){
    				// Stops the physics bounce so the coin stays still while it animates out.
    				GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    				GetComponent<Rigidbody2D>().simulated = false;
    				Jumping = false;

                }
				GetComponent<Animator>().Play(Animator.StringToHash("CoinDestroy"));
				Destroy( gameObject ,0.4f);
                magnetAcitve = false;
			}

            // The sound plays on every Hero contact, even when the coin was already counted.
            GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(4);

			Plr.ScoreText.text = string.Empty + Mathf.Round( Plr.ScoreCount );
			
		}

	
	}

	void OnCollisionEnter2D( Collision2D col ) {
		if( col.gameObject.layer == 8 && Jumping ) {
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody2D>().velocity += ( JumpPower * Vector2.up );
			return;
		}
	}

    /// <summary>
    /// While the player is flying, the coin is credited at its plain Value and removed at once,
    /// without the 2x bonus or any CoinsCollected gain. Otherwise it steps toward the magnet target
    /// by speed × deltaTime.
    /// </summary>
    public void magnetActive(float speed)
    {
        if (CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().Flying == true)
        {
            Counted = true;
            CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().ScoreCount += Score;
            CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().CoinsCount += Value;
            CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().CoinsText.text = " " + CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().CoinsCount;
            CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().PowerManeger();
            Destroy(gameObject);
            magnetAcitve = false;
        }
        else if (CameraMovement.instance.Player.gameObject.GetComponent<PlayerMovement>().Flying == false)
        {
            magnetAcitve = true;
            speedMagnet = speed;
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, speedMagnet * Time.deltaTime);
        }
    }
    public void AnimationActive(float speed)
    {
    }
}
