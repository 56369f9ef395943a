using UnityEngine;

public class PlayerManeger : MonoBehaviour {

    public static  int MagnetDuration;
    public static int ShieldDuration;
    public static int Duration2x;
    public static float CoinBoostDuration;
	// Use this for initialization
	void Start ()
    {

        // Reset to 100 on every Start; the other durations keep their static values.
        CoinBoostDuration = 100;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
