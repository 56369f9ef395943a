/*
 * Spawns platforms endlessly ahead of a moving generation point, cycling through the Platforms
 * prefabs in order. Each new platform is placed so that its start marker lies DistanceBetween past
 * the end marker of the previous platform, and the generator then moves onto the new platform, so
 * spawning pauses until the point catches up again.
 */
using UnityEngine;

public class PlatformGenrator : MonoBehaviour {
    public GameObject[] Platforms;
    public Transform PlatformGenrationPoint;
    public int PlatformGenrationFrequency;
    int CurrentPlatform;
    public GameObject LastPlateForm;
    float PlatformWidth;
    float startx;
    float endx;
    public float DistanceBetween = 12;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spawning starts once the point is 3 units past the generator; since the generator then
        // jumps forward, each trigger spawns one batch of PlatformGenrationFrequency platforms.
        if (PlatformGenrationPoint.position.x >= transform.position.x + 3)
        {

            for (int i = 0; i < PlatformGenrationFrequency; i++)
            {
                startx = Platforms[CurrentPlatform].transform.GetChild(0).GetChild(0).transform.localPosition.x;

                endx = LastPlateForm.transform.GetChild(0).GetChild(1).transform.position.x;
                // With endx 20, DistanceBetween 12 and startx -5, the root goes to x 37, putting
                // the start marker at 32, which is 20 plus 12, when child 0 sits at the prefab
                // origin without scaling; y is copied from the prefab.
                GameObject Plat = Instantiate(Platforms[CurrentPlatform], new Vector2(endx+DistanceBetween-startx, Platforms[CurrentPlatform].transform.position.y), Platforms[CurrentPlatform].transform.rotation);

                CurrentPlatform++;
                LastPlateForm = Plat;
                transform.position = new Vector2(LastPlateForm.transform.GetChild(0).transform.position.x, transform.position.y);
                if (CurrentPlatform > Platforms.Length - 1)
                {
                    CurrentPlatform = 0;
                }

            }

        }
    }
}
