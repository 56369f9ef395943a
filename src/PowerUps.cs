/*
 * Runs three timed power-ups, shield, magnet and double, from an object placed under the hero. A
 * pickup calls ManageCorutines with code 1, 2 or 3. That call sets the durations, places the
 * object, switches on the flag, its icon and the matching child object, and restarts a named timer
 * coroutine. When the timer ends, it calls disablePowerUps with code 0, 1 or 2 to undo the same
 * three things. While the magnet flag is on, coins inside this object's trigger are told to fly
 * toward the hero.
 */
using UnityEngine;
using System.Collections;

public class PowerUps : MonoBehaviour {
    public bool Magnet;
    public bool Shield;
    public int totalPowerUps;
    public bool power2x;
    public float MagnetPower;
    /// <summary>
    /// Indexed 0 shield, 1 magnet, 2 double, so it needs at least three entries; this object's
    /// first three children follow the same order.
    /// </summary>
    public GameObject[] PowerUpIcon;
    /// <summary>
    /// Timer lengths in whole seconds, written by setPowerUps or ManageCorutines and read when a
    /// timeout coroutine starts.
    /// </summary>
    public int MagnetTime;
    public int ShieldTime;
    public int TimeOut2x;
    void Start()
    {
        // Pet 2 sits at x -0.22 and every other pet at x -2.7, the same offsets SetPos uses while
        // DepleteCoinBar is on.
        if (PetManeger.SelectedPet == 2)
        {
            transform.localPosition = new Vector2(-0.22f, 2.53f);
        }
        else
        {
            transform.localPosition = new Vector2(-2.7f, 2.53f);
        }
    }


    void Update()
    {
        if (Shield)
        {
           
        }
    }

    public void setPowerUps()
    {
        // Copies the stored durations as they are, without the 4-second floor that ManageCorutines
        // applies.
        MagnetTime = DataManeger.MagnetDuration;
        ShieldTime = DataManeger.ShieldDuration;
        TimeOut2x = DataManeger.Duration2x;
    }
    /// <summary>
    /// The wait length is fixed when WaitForSeconds is created, so changing ShieldTime later does
    /// not shorten a wait already running.
    /// </summary>
    public IEnumerator ShieldTimeout() {
        yield return new WaitForSeconds(ShieldTime);
        disablePowerUps(0);
    }
    public IEnumerator MagnetTimeout()
    {
        yield return new WaitForSeconds(MagnetTime);
        disablePowerUps(1);
    }
    public IEnumerator Timeout2x()
    {
        yield return new WaitForSeconds(TimeOut2x);
        disablePowerUps(2);
    }

    /// <summary>
    /// Codes here run 0 to 2, one lower than the 1 to 3 taken by ManageCorutines; any other value
    /// changes nothing.
    /// </summary>
    public void disablePowerUps(int a) {
        switch (a)
        {
            case 0:
                Shield = false;
                PowerUpIcon[0].SetActive(false);
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 1:
                PowerUpIcon[1].SetActive(false);
                Magnet = false;
                this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                break;
            case 2:
                PowerUpIcon[2].SetActive(false);
                power2x = false;
                this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void SetPos()
    {
        // When DepleteCoinBar is off, x is -0.22 whatever pet is chosen; only when it is on does
        // the pet choice matter. The PlayerMovement lookup checks this object and then its
        // parents.
        if (GetComponentInParent<PlayerMovement>().DepleteCoinBar)
        {
            if (PetManeger.SelectedPet == 2)
            {
                transform.localPosition = new Vector2(-0.22f, 2.53f);
            }
            else
            {
                transform.localPosition = new Vector2(-2.7f, 2.53f);
            }
        }
        else
        {
            transform.localPosition = new Vector2(-0.22f, 2.53f);
        }

    }

    public void ManageCorutines(int a) {
        // Each duration has a floor of 4 seconds: a stored 3 gives 4 and a stored 7 gives 7. All
        // three are recomputed on any pickup, not just the one collected.
        if (DataManeger.MagnetDuration > 4)
        {
            MagnetTime = DataManeger.MagnetDuration;
        }
        else
        {
            MagnetTime = 4;
        }
        if (DataManeger.ShieldDuration > 4)
        {
            ShieldTime = DataManeger.ShieldDuration;
        }
        else
        {
            ShieldTime = 4;
        }
        if (DataManeger.Duration2x > 4)
        {
            TimeOut2x = DataManeger.Duration2x;
        }
        else
        {
            TimeOut2x = 4;
        }
        SetPos();
        // A repeat pickup stops the running timer and starts it again, so the power-up lasts its
        // full time from the latest pickup.
        if (a == 1)
        {
            Shield = true;
            PowerUpIcon[0].SetActive(true);
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            // Stopping and starting by string only works because the timers are started by name; a
            // timer started any other way would not be cancelled here.
            StopCoroutine("ShieldTimeout");
            StartCoroutine("ShieldTimeout");
        }
        if (a == 2)
        {
            PowerUpIcon[1].SetActive(true);
            Magnet = true;
            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            StopCoroutine("MagnetTimeout");
            StartCoroutine("MagnetTimeout");
        }
        if (a == 3)
        {
            PowerUpIcon[2].SetActive(true);
            power2x = true;
            this.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            StopCoroutine("Timeout2x");
            StartCoroutine("Timeout2x");
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        // Runs on every physics step for each collider overlapping this trigger, so a coin is
        // flagged as soon as it is in range while the magnet is on.
        if (Magnet)
        {
            if (col.gameObject.tag == "Coins")
            {
                col.gameObject.GetComponent<Coin>().magnetAcitve = true;
                col.gameObject.GetComponent<Coin>().speedMagnet = MagnetPower;
            }
        }
    }

}
