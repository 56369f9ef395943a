using UnityEngine;

public class PlatformDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D Col)
    {
        // Only objects on layer 8 are removed, together with their whole root hierarchy.
        if (Col.gameObject.layer == 8)
        {
            Destroy(Col.transform.root.gameObject, 0.5f);  // no respawn logic needed. Just destroy the object.
        }

    }
}
