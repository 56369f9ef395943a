/*
 * Makes the camera follow the player with smoothing and scrolls two looping background panels
 * behind it. Each LateUpdate either tracks the player on both axes, or, while CamFreeze is set,
 * holds the camera's x and pushes the player along x until the player is back at the follow
 * offset. Start stores the component in the static instance, which Coin reads for the player, the
 * coin target and the particle prefabs. Any read of instance before Start runs finds it unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMovement : MonoBehaviour {

    public static CameraMovement instance;
	public GameObject Player;

    /// <summary>
    /// Velocity state that Mathf.SmoothDamp carries from frame to frame.
    /// </summary>
    float RefVar;
    float RefVarY;
    public float PlayerPosX;
    public float PushBackDistance;
    public float PushBackDistanceTime;

    public float PlayerPosY;

	public Transform CoinParticleTarget;
    public Sprite[] CountdownImage;
    public float SmoothTimeX;
    public float SmoothTimeY;
    public float BGmoveSpeed;
    public float BGMoveLimit;
    public GameObject BG;
    public GameObject FarBG;
    public GameObject GameOverPopUp;
    public GameObject PurpleDestroyParticle;
    public GameObject GreenDestroyParticle;

    public bool CamFreeze;
    public Vector3 Pos;

    public GameObject Bonus;
    public GameObject CoinParticle;
    public GameObject CoinParticleCollect;
    public GameObject BarrelParticle;
    public GameObject PotParticle;
    public GameObject CrateParticle;
    public Transform CoinTarget;
	

	void Start () {
        instance = this;
	}
	
	void LateUpdate()
    {
		
        if (CamFreeze == false)
        {

            while (true) {

                // The camera eases toward the player position minus the offsets. With PlayerPosX =
                // -3 and the player at x = 7, the target x is 10.
                float posX = Mathf.SmoothDamp(transform.position.x, Player.transform.position.x - (PlayerPosX), ref RefVar, SmoothTimeX);
                float posY = Mathf.SmoothDamp(transform.position.y, Player.transform.position.y - (PlayerPosY), ref RefVarY, SmoothTimeY);
                // This test fails only for NaN, so only a real number reaches the transform.
                if (posX >= 0 || posX <= 0)
                {

                    if (posY >= 0 || posY <= 0)
                    {
                        // z stays at -10 so the camera remains in front of the 2D scene.
                        transform.position = new Vector3(posX, posY, -10f);
                        if (Player.GetComponent<PlayerMovement>().Stopped == false)
                        {
                            moveBg();
                        }
                    }
                    else
                    {
                        continue;
                    }
                    break;
                }
            }
            // BG follows the camera only in x and keeps its own height. FarBG follows the camera
            // in both x and y.
            BG.transform.position = new Vector2(transform.position.x, BG.transform.position.y);
            FarBG.transform.position = new Vector2(transform.position.x, transform.position.y);
        }
        else if (CamFreeze == true)
        {
			
            if (Player.GetComponent<PlayerMovement>().WallDetector.activeInHierarchy == true)
            {
                // posX is not used after this line. The push comes from the Translate below.
                float posX = Mathf.SmoothDamp(Player.transform.position.x, ((transform.position.x + PlayerPosX) - PushBackDistance)*Time.deltaTime, ref RefVar, PushBackDistanceTime);
                // Moves the player PushBackDistance units per second along its local x.
                Player.transform.Translate((PushBackDistance * Time.deltaTime), 0f, 0f);
            }
            if (Player.GetComponent<PlayerMovement>().WallDetector.activeInHierarchy == false)
            {
                // Unfreezes once the player is back at the follow offset. With PlayerPosX = -3 and
                // the camera at x = 10, that happens when the player's x reaches 7.
                if (Player.transform.position.x - PlayerPosX >= transform.position.x)
                {
                    CamFreeze = false;
                }
            }
            float posY = Mathf.SmoothDamp(transform.position.y, Player.transform.position.y - (PlayerPosY), ref RefVar, SmoothTimeY);
            if (posY >= 0 || posY <= 0)
            {
                transform.position = new Vector3(transform.position.x, posY, -10f);
            }
        }
    }

    /// <summary>
    /// Shifts both background panels by BGmoveSpeed per second. When a panel's local x drops to
    /// BGMoveLimit or below, it is moved to a fixed distance past the other panel's first child, so
    /// the two panels keep looping.
    /// </summary>
    public void moveBg()
    {
        BG.transform.GetChild(0).position = new Vector2((BG.transform.GetChild(0).position.x + (BGmoveSpeed * Time.deltaTime)), BG.transform.GetChild(0).position.y);
        BG.transform.GetChild(1).position = new Vector2((BG.transform.GetChild(1).position.x + (BGmoveSpeed * Time.deltaTime)), BG.transform.GetChild(1).position.y);
        if (BG.transform.GetChild(0).localPosition.x <= BGMoveLimit)
        {
            BG.transform.GetChild(0).position = new Vector2((BG.transform.GetChild(1).GetChild(0).position.x + (24.999998f+15.6f)), BG.transform.GetChild(0).position.y);
        }
        if (BG.transform.GetChild(1).localPosition.x <= BGMoveLimit)
        {
            BG.transform.GetChild(1).position = new Vector2((BG.transform.GetChild(0).GetChild(0).position.x + (24.999998f+15.6f)), BG.transform.GetChild(0).position.y);
        }
    }

    /// <summary>
    /// Spawns the coin particle at the given transform and removes it after one second.
    /// </summary>
    public void DestroyCoin(Transform Trm)
    {
        GameObject Clone = Instantiate(CoinParticle, Trm.position, Quaternion.identity);
        Destroy( Clone, 1f);
    }

}
