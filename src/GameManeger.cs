/*
 * Runs the pause, resume-countdown and back-key flow of the game scene, tying together the pause
 * popup, the countdown popup, the music on the main camera, Time.timeScale and the shared
 * Statemachine state. Pause toggles: entering it stops the audio and nearly freezes time. Leaving
 * it starts the countdown, which Update advances on unscaled time and ends by calling unpause; if
 * the player was revived, unpause runs at once instead. OnApplicationPause pauses when the app
 * goes to the background.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class GameManeger : MonoBehaviour
{
    /// <summary>
    /// Decides which branch Pause takes; unpause clears it.
    /// </summary>
    public bool Paused = false;
    public GameObject PausePopUp;
    public GameObject CountDownPopup;
    public GameObject TutorialPopUp;

    // Start is called before the first frame update
    private void Start()
    {
    }

    /// <summary>
    /// Seconds of unscaled time the countdown has run; reset to 0 when the countdown finishes.
    /// </summary>
    float timer;

    private bool isPaused;

    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
        if (isPaused)
        {
            // Pauses only during normal play, and not while the countdown or the tutorial is
            // showing; the countdown case is handled below.
            if (Statemachine.selectedState == Statemachine.GameState.Playing &&
                CameraMovement.instance.Player.GetComponent<PlayerMovement>().Alive && !CountDownPopup.activeInHierarchy &&
                !TutorialPopUp.activeInHierarchy)
            {
                Pause();
            }

            if (!CameraMovement.instance.Player.GetComponent<PlayerMovement>().Alive &&
                CameraMovement.instance.Player.GetComponent<PlayerMovement>().Revived)
            {
                Pause();
            }

            // When the app is backgrounded mid-countdown, the countdown is finished at once, with
            // the same steps as Update's last branch. Pause then puts the game straight back into
            // the paused state, so on return the player resumes through Pause and gets a fresh
            // countdown from 0.
            if (CountDownPopup.activeInHierarchy)
            {
                CountDownPopup.transform.GetChild(1).GetComponentInChildren<RectTransform>().sizeDelta =
                    CameraMovement.instance.CountdownImage[3].rect.size;
                CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                    CameraMovement.instance.CountdownImage[3];
                CountDownPopup.SetActive(false);
                timer = 0;
                CountDownPopup.GetComponent<Animator>().enabled = true;

                unpause();
                CountDownPopup.SetActive(false);
                CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                    CameraMovement.instance.CountdownImage[0];
                Pause();
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // The tutorial counts as a paused state too; it stays until PlayerMovement sees a touch.
        if (Statemachine.selectedState == Statemachine.GameState.Paused)
            if (CameraMovement.instance.Player.GetComponent<PlayerMovement>().Alive)
            {
                if (CountDownPopup.activeInHierarchy)
                {
                    // Unscaled time is needed because Pause leaves timeScale at 0.0001, where
                    // scaled time barely moves. Each second shows the next image, resized to its
                    // sprite's rect. At timer 2.4, image 2 shows; from 3 on, image 3 shows, the
                    // popup is hidden and play resumes.
                    timer += 1 * Time.unscaledDeltaTime;
                    if (timer >= 0 && timer < 1)
                    {
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<RectTransform>().sizeDelta =
                            CameraMovement.instance.CountdownImage[0].rect.size;
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                            CameraMovement.instance.CountdownImage[0];
                    }
                    else if (timer >= 1 && timer < 2)
                    {
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<RectTransform>().sizeDelta =
                            CameraMovement.instance.CountdownImage[1].rect.size;
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                            CameraMovement.instance.CountdownImage[1];
                    }
                    else if (timer >= 2 && timer < 3)
                    {
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<RectTransform>().sizeDelta =
                            CameraMovement.instance.CountdownImage[2].rect.size;
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                            CameraMovement.instance.CountdownImage[2];
                    }
                    else if (timer >= 3)
                    {
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<RectTransform>().sizeDelta =
                            CameraMovement.instance.CountdownImage[3].rect.size;
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                            CameraMovement.instance.CountdownImage[3];
                        // Resetting the timer and re-enabling the animator ready the popup for the
                        // next countdown. unpause sets the state to Playing, which stops this
                        // block from running again.
                        CountDownPopup.SetActive(false);
                        timer = 0;
                        CountDownPopup.GetComponent<Animator>().enabled = true;
                        unpause();
                        CountDownPopup.SetActive(false);
                        // The sprite goes back to the first image so the next countdown opens on
                        // it.
                        CountDownPopup.transform.GetChild(1).GetComponentInChildren<Image>().sprite =
                            CameraMovement.instance.CountdownImage[0];
                    }
                }
            }

        // Escape is ignored during the countdown. On the revive screen each press closes one
        // layer: the shop first, then the coin popup, and only then the revive popup itself, which
        // leads to the game-over screen. While the player is alive it toggles pause; otherwise it
        // restores time and loads scene 1.
        if (Input.GetKeyDown(KeyCode.Escape) && !CountDownPopup.activeInHierarchy)
        {
            if (!CameraMovement.instance.Player.GetComponent<PlayerMovement>().Alive && CameraMovement.instance.Player.GetComponent<PlayerMovement>().RevivePopUp.activeInHierarchy)
            {
                if (CameraMovement.instance.Player.GetComponent<PlayerMovement>().Shop.activeInHierarchy)
                {
                    CameraMovement.instance.Player.GetComponent<PlayerMovement>().Shop.SetActive(false);
                }
                else if (CameraMovement.instance.Player.GetComponent<PlayerMovement>().BuyCoinsPopup.activeInHierarchy)
                {
                    CameraMovement.instance.Player.GetComponent<PlayerMovement>().BuyCoinsPopup.SetActive(false);
                }
                else
                {
                    CameraMovement.instance.Player.GetComponent<PlayerMovement>().RevivePopUp.SetActive(false);
                    CameraMovement.instance.Player.GetComponent<PlayerMovement>().ShowGameOVer();
                }
            }            
            else if (CameraMovement.instance.Player.GetComponent<PlayerMovement>().Alive)
            {
                Pause();
            }
            else
            {
                Time.timeScale = 1;
                SceneManager.LoadScene(1);
            }
        }
    }

    public void PlayAgain()
    {
        // Both scene changes first undo what Pause did to the music and the time scale, since
        // Time.timeScale keeps its value across scene loads.
        GameObject.Find("Main Camera").GetComponent<AudioSource>().UnPause();
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }

    public void Home()
    {
        GameObject.Find("Main Camera").GetComponent<AudioSource>().UnPause();
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void Pause()
    {
        if (!Paused)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().Pause();
            // A very small but nonzero scale, not 0; the countdown runs on unscaled time instead.
            Time.timeScale = 0.0001f;
            Statemachine.selectedState = Statemachine.GameState.Paused;
            Paused = true;
            PausePopUp.SetActive(Paused);
        }
        else
        {
            Paused = false;
            PausePopUp.SetActive(Paused);
            // After a revive the countdown is skipped and play resumes at once.
            if(!CameraMovement.instance.Player.GetComponent<PlayerMovement>().Revived)
            {
                // The animator stays off while Update swaps the images, and is turned back on when
                // the countdown ends.
                CountDownPopup.GetComponent<Animator>().enabled = false;
                CountDownPopup.SetActive(true);
            }
            else
            {
                unpause();
            }
        }
    }

    /// <summary>
    /// Used when the countdown ends, and when a pause after a revive is left. Sets the body back to
    /// Dynamic and the state back to Playing, and shows the pause popup's first child again for the
    /// next pause.
    /// </summary>
    public void unpause()
    {
        PausePopUp.transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("Main Camera").GetComponent<AudioSource>().UnPause();
        Time.timeScale = 1;
        CameraMovement.instance.Player.GetComponent<PlayerMovement>().Rb.bodyType = RigidbodyType2D.Dynamic;
        Statemachine.selectedState = Statemachine.GameState.Playing;
        Paused = false;
        PausePopUp.SetActive(Paused);
    }
}
