/*
 * Runs a side-scrolling runner character: Update reads touch swipes for jump, double jump and
 * slide, moves the body right each frame and adds elapsed time to the score. The collision
 * callbacks end jumps on layer 8 contacts, resolve enemy and hazard hits on layer 9, and end the
 * flying bonus stage. The flags Alive, Revived, ReviveReady, Flying, Jumped and DepleteCoinBar are
 * shared by all of these paths, and DepleteCoinBar switches every animation to PetManeger's pet
 * calls. Death runs in a fixed order: Die starts Dead, which opens RevivePopUp after DieTime.
 * Revive, a tap, a landing that opens PauseCountDown, and startGame then return the player to
 * play. PowerManeger fills the coin bar and alternately starts a coin power or the bonus stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Anima2D;
using UnityEngine.SocialPlatforms;
using System;

/// <summary>
/// The GameObject must also carry a Rigidbody2D, an Animator, a BoxCollider2D and a
/// CapsuleCollider2D, and a child at index 0 must hold PowerUps. Many steps reach fixed child
/// indices of the player and of the popups, so the hierarchy order must not change.
/// </summary>
public class PlayerMovement : MonoBehaviour {
    public float Speed;
    public float JumpForce;
    /// <summary>
    /// Ceiling for flight taps. While Flying, a tap lifts the player only while its y position is
    /// below this value.
    /// </summary>
    public int BonusLimit = 65;
    /// <summary>
    /// PowerThreshold grows by 50 after each full bar only while it is below this value. A start of
    /// 200 becomes 250, then 300, then stays at 300.
    /// </summary>
    public int PowerThresholdLimit = 300;
    /// <summary>
    /// Coin price of the next revive. Revive doubles it after each use, so it goes 10, 20, 40.
    /// </summary>
    public int ReviveAmount = 10;
    public float InitialSpeed;
    /// <summary>
    /// Score in seconds of unstopped running, plus 20 for each enemy defeated. It is rounded for
    /// display and for the high score.
    /// </summary>
    public float ScoreCount;
    /// <summary>
    /// Screen position where the current touch began. Swipe distance is measured from it.
    /// </summary>
    private Vector2 StartTouch;
    public int CoinsCount;
    public Text CoinsText;
    public Text ScoreText;
    /// <summary>
    /// Vertical swipe distance in screen pixels. Upward swipes must exceed it, and downward swipes
    /// must pass it by a further 7 pixels.
    /// </summary>
    public float SwipeThreshold;
    public int PowerNumber;
    public int EnemiesKilled;
    /// <summary>
    /// Remaining hits. Each unprotected hit takes 1, and startGame and revive landings refill it
    /// from TotalHealth.
    /// </summary>
    public float Health;
    public float TotalHealth;
    //---Others---
    public Rigidbody2D Rb;
    /// <summary>
    /// Position saved when the bonus stage starts. The player is moved back here when it hits
    /// BonusLevelEnd.
    /// </summary>
    public Vector2 BonusLevelEndPos;
    public GameObject SlideDetector;
    public GameObject BonusLevelFlying;
    public GameObject BonusLevelFlying2;
    /// <summary>
    /// Live instance of the bonus stage prefab. Update tracks it while it exists, and it is
    /// destroyed when the stage ends.
    /// </summary>
    public GameObject BonusLevelFlyingClone;
    public GameObject WallDetector;
    //---Booliean---
    public bool Touchended = true;
    /// <summary>
    /// True only during the bonus stage. Update then skips running and swipe handling and uses
    /// tap-to-rise flight.
    /// </summary>
    public bool Flying;
    public bool Revived;
    /// <summary>
    /// Set by a tap once the revived player is in position. With Alive still false, the next
    /// Static, layer 8 or SlopUp contact opens PauseCountDown.
    /// </summary>
    public bool ReviveReady = false;
    //---Arrays---
    public SpriteMeshInstance[] SpritesParts;
    //---Numbers---
    public float PowerBarTimmer;
    /// <summary>
    /// Chooses which bonus prefab ReadyBonusLevel spawns, then alternates between 1 and 2.
    /// </summary>
    public int BonuslevelNumber = 1;
    /// <summary>
    /// Seconds of scaled time that Dead waits between the death animation and RevivePopUp.
    /// </summary>
    public float DieTime;
    /// <summary>
    /// ReviveY is how far above DiePos a revived player rises after a DieCollider death. ReviveX is
    /// how far left of DiePos it may then drift.
    /// </summary>
    public float ReviveY;
    public float ReviveX;
    //---bool--- 
    public bool Jumped;
    /// <summary>
    /// True while a coin power is active. Animations go through PetManeger, and the next hit
    /// removes the power instead of health.
    /// </summary>
    public bool DepleteCoinBar;
    /// <summary>
    /// Stops horizontal movement and score counting. It is set by walls, deaths, the left collider
    /// and power transitions.
    /// </summary>
    public bool Stopped;
    public bool Alive;
    public bool DoubleJumped;
    /// <summary>
    /// Marks a slide in progress. Update clears it and restores the hidden collider child once
    /// SlideDetector goes inactive.
    /// </summary>
    public bool Slidding;
    /// <summary>
    /// Adds 3.5 to the running speed while touching a SlopUp surface.
    /// </summary>
    public bool OnSlop;
    /// <summary>
    /// Jump does nothing while this is false. Trasition clears it for its short switch, and layer 8
    /// contact sets it back.
    /// </summary>
    public bool JumpAble = true;
    public bool Back = false;
    public bool CoinCollect;
    public Image PowerBar;
    public Image HealthBar;
    public Image PowerupIcon;
    public Sprite FlyingIcon;
    /// <summary>
    /// Position at the moment Dead starts. It anchors the rise-and-drift path after a DieCollider
    /// death.
    /// </summary>
    private Vector2 DiePos;
    /// <summary>
    /// Counts how many times the coin bar filled. It is reported in the game-over event log.
    /// </summary>
    public int CoinFillTimes;
    public Animator anim;
    public GameObject ParticleTarget, ParticleStartPos;
    public GameObject Sun;
    public GameObject TutorialPopUp, PauseCountDown, RevivePopUp, BuyCoinsPopup, Shop;
    /// <summary>
    /// Coins needed to fill the bar. PowerBar shows CoinsCollected / PowerThreshold, so 150 of 300
    /// gives a fill of 0.5.
    /// </summary>
    public float PowerThreshold;
    public float CoinsCollected;
    /// <summary>
    /// Killer is the object whose collision caused the last death. Its tag picks the death, revive
    /// and enemy-removal branches.
    /// </summary>
    public GameObject Killer, TapToStartText;
    // Use this for initialization

    private void Start() {
        // TotalHealth takes the starting Health, so the health bar fills as Health / TotalHealth.
        TotalHealth = Health;
        GameObject.Find("SDKManeger").GetComponent<SlotMachine>().registerEventLog("InGame");

        DataManeger.UpdateLeaderBoard(1, 0);
        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(2);

        Statemachine.selectedState = Statemachine.GameState.Playing;


        // Physics2D layer collision settings are global and survive scene loads. Dead, Hurt and
        // Revive turn these pairs off, so they are turned back on here.
        Physics2D.IgnoreLayerCollision(9, 10, false);
        Physics2D.IgnoreLayerCollision(8, 10, false);

        // Saves the pet chosen in PetManeger under the key SelectedPet.
        PlayerPrefs.SetInt("SelectedPet", PetManeger.SelectedPet);
        TotalHealth = Health;
        PowerupIcon.sprite = PetManeger.SelectedIcon;

        // The speed at load is kept in InitialSpeed.
        InitialSpeed = Speed;
        Rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Starts a short coroutine that copies the coin boost duration into PowerBarTimmer.
        StartCoroutine(LoadStuff());
        Physics2D.IgnoreLayerCollision(9, 10, false);
        HealthBar.fillAmount = Health / TotalHealth;

        // GetInt returns 0 when no high score is saved, so only a player without a recorded score
        // sees the tutorial. Time is nearly frozen and the state is Paused until the first touch
        // closes it in Update.
        if (PlayerPrefs.GetInt("HighScore") == 0) {
            TutorialPopUp.SetActive(true);
            GameObject.Find("Main Camera").GetComponent<AudioSource>().Pause();
            Time.timeScale = 0.0001f;
            Statemachine.selectedState = Statemachine.GameState.Paused;
        }
        else {
            Time.timeScale = 1;
            Statemachine.selectedState = Statemachine.GameState.Playing;
        }

        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100f, success => { });
    }
	
	IEnumerator LoadStuff(){
		// Unity treats a yielded plain number as a one-frame wait, so the copy below runs on the
		// next frame.
		yield return PlayerManeger.CoinBoostDuration;
		PowerBarTimmer = PlayerManeger.CoinBoostDuration;

 	}
    /// <summary>
    /// RefVar holds the SmoothDamp velocity that drains the revive timer across frames. It must
    /// persist between Update calls.
    /// </summary>
    private float RefVar;
    private int frame;
    // Update is called once per frame
    void Update() {
        // While the bonus stage exists, its last two children follow the player's height each
        // frame, and their own x positions are kept.
        if (BonusLevelFlyingClone != null) {
            Debug.Log("Bonus");
            BonusLevelFlyingClone.transform.GetChild(BonusLevelFlyingClone.transform.childCount - 1).transform.position = new Vector2(BonusLevelFlyingClone.transform.GetChild(BonusLevelFlyingClone.transform.childCount - 1).transform.position.x, transform.position.y);
            BonusLevelFlyingClone.transform.GetChild(BonusLevelFlyingClone.transform.childCount - 2).transform.position = new Vector2(BonusLevelFlyingClone.transform.GetChild(BonusLevelFlyingClone.transform.childCount - 2).transform.position.x, transform.position.y);
        }

        // The revive countdown image drains only while RevivePopUp is shown and neither shop popup
        // covers it. SmoothDamp aims at -1 with a 4-second smooth time, so the fill reaches 0 in
        // finite time, and reaching 0 closes the popup and shows game over.
        if (RevivePopUp.activeInHierarchy && !Shop.activeInHierarchy && !BuyCoinsPopup.activeInHierarchy) {
            RevivePopUp.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Image>().fillAmount = Mathf.SmoothDamp(RevivePopUp.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Image>().fillAmount, -1f, ref RefVar, 4f);

            if (RevivePopUp.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Image>().fillAmount <= 0) {
                ShowGameOVer();
                RevivePopUp.SetActive(false);
            }
        }

        //---If not Alive show Gameover Screen---
        if (gameObject.transform.position.y < -18f) {
            ShowGameOVer();
        }

        // Child 1 of PauseCountDown is treated as the running countdown. Once it deactivates with
        // the player not Alive, play resumes through startGame, and child 1 is reactivated so the
        // next countdown can run.
        if (PauseCountDown.activeInHierarchy && !Alive && !PauseCountDown.transform.GetChild(1).gameObject.activeInHierarchy) {
            PauseCountDown.SetActive(false);
            startGame();
            PauseCountDown.transform.GetChild(1).gameObject.SetActive(true);
        }
        // A revived player that falls below -22 gets its popups closed, game over shown and time
        // almost stopped.
        if (gameObject.transform.position.y < -22f && !Alive) {
            RevivePopUp.SetActive(false);
            PauseCountDown.SetActive(false);
            ShowGameOVer();
            Time.timeScale = 0.000001f;
        }


        if (Alive) {
            if (!Flying) {
                // An active WallDetector freezes the camera and stops the runner. The flag clears
                // on the next frame after the detector turns off.
                if (WallDetector.activeInHierarchy) {
                    CameraMovement.instance.CamFreeze = true;
                    Stopped = true;
                }
                else {
                    Stopped = false;
                }

                if (Stopped) {
                    transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                }

                // Plays the run animation every frame while the player is grounded, moving and not
                // sliding. The pet's run animation replaces it while a coin power is active.
                if (!Stopped && !Jumped && !SlideDetector.activeInHierarchy) {
                    if (!DepleteCoinBar) {
                        anim.Play(Animator.StringToHash("Run-3"));
                    }
                    else {
                        PetManeger.PetRunAnim();
                    }
                }
                // After a slide ends, collider child 0 comes back and child 1 is hidden, which
                // reverses what Slide did.
                if (Slidding && !SlideDetector.activeInHierarchy) {
                    transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    Slidding = false;
                }

                if (gameObject.transform.position.y < -18f) {
                    Die();
                }

                // Only the first touch is read. Swipes act while not Paused, and while Paused a
                // new touch only closes the tutorial popup.
                if (Input.touchCount > 0) {
                    if (Statemachine.selectedState != Statemachine.GameState.Paused) {
                        Touch Tj = Input.touches[0];
                        switch (Tj.phase) {
                            case TouchPhase.Began:
                                StartTouch = Tj.position;
                                break;
                            case TouchPhase.Moved:
                                // Touchended allows one swipe to act only once, until the finger is
                                // lifted (Ended) or the touch is cancelled.
                                if (Touchended) {
                                    // With SwipeThreshold 50, a finger at y 180 that began at 120
                                    // gives 60 > 50, so it jumps, or double jumps if already
                                    // airborne. A finger at 60 gives -60 < -57, so it slides if
                                    // grounded.
                                    if (Tj.position.y - StartTouch.y > SwipeThreshold) {
                                        if (Jumped) {
                                            DoubleJump();
                                        }
                                        else {
                                            Jump();
                                        }
                                        Touchended = false;
                                    }
                                    else if (Tj.position.y - StartTouch.y < -SwipeThreshold - 7f) {
                                        if (!Jumped) {
                                            Slide();
                                        }
                                        Touchended = false;
                                    }
                                }

                                break;
                            case TouchPhase.Ended:
                            case TouchPhase.Canceled:
                                Touchended = true;
                                break;
                        }
                    }
                    if (Statemachine.selectedState == Statemachine.GameState.Paused) {
                        Touch TJp = Input.touches[0];
                        switch (TJp.phase) {
                            case TouchPhase.Began:
                                if (TutorialPopUp.activeInHierarchy) {
                                    TutorialPopUp.SetActive(false);
                                    GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
                                    Time.timeScale = 1;
                                    Statemachine.selectedState = Statemachine.GameState.Playing;
                                }
                                break;
                            case TouchPhase.Moved:

                                break;
                            case TouchPhase.Ended:
                            case TouchPhase.Canceled:
                                Touchended = true;
                                break;
                        }
                    }
                }
                // Re-issues the airborne animation each frame, so the jump pose holds until a
                // landing clears Jumped.
                if (Jumped) {
                    if (!DoubleJumped) {
                        if (!DepleteCoinBar) {
                            anim.Play(Animator.StringToHash("Jump_2"));
                        }
                        else {
                            PetManeger.PetJumpAnim();
                        }
                    }
                    else {
                        if (!DepleteCoinBar) {
                            anim.Play(Animator.StringToHash("Double_Jump"));
                        }
                        else {
                            PetManeger.PetDoubleJumpAnim();
                        }
                    }
                }
                // Score grows by real play time only while not Stopped. Airborne movement uses
                // Speed - 5.5, slopes use Speed + 3.5 and flat ground uses Speed. With Speed 10
                // that is 4.5, 13.5 and 10 units per second.
                if (!Stopped) {
                    ScoreCount += Time.deltaTime;
                    ScoreText.text = string.Empty + Mathf.Round(ScoreCount);
                    if (Jumped) {
                        if (DoubleJumped) {
                            transform.position = new Vector2(transform.position.x + (Speed - 5.5f) * Time.deltaTime, transform.position.y);
                        }
                        else {
                            transform.position = new Vector2(transform.position.x + (Speed - 5.5f) * Time.deltaTime, transform.position.y);
                        }
                    }
                    else if (OnSlop) {
                        transform.position = new Vector2(transform.position.x + (Speed + 3.5f) * Time.deltaTime, transform.position.y);
                    }
                    else {
                        transform.position = new Vector2(transform.position.x + Speed * Time.deltaTime, transform.position.y);
                    }
                }
            }
            else if (Flying) {
                anim.Play(Animator.StringToHash("Flying"));
                if (Input.touchCount > 0) {
                    Touch Tj = Input.touches[0];
                    switch (Tj.phase) {
                        case TouchPhase.Began:
                            if (gameObject.transform.position.y < BonusLimit) {
                                Rb.velocity = new Vector2(0f, JumpForce - 7f);
                            }
                            break;
                        case TouchPhase.Moved:
                            break;
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            Touchended = true;
                            break;
                    }
                }
                transform.position = new Vector2(transform.position.x + Speed * Time.deltaTime, transform.position.y);
            }
        }
        else if (!Alive) {
            // A dead player that has not paid to revive stays Stopped until RevivePopUp resolves.
            if (!Revived) {
                Stopped = true;
            }
            else if (Revived) {
                // A revived player that has not yet been tapped back into play gets the camera
                // released. For hazard deaths, the body is moved above DiePos before
                // TapToStartText appears.
                if (!ReviveReady) {
                    CameraMovement.instance.CamFreeze = false;
                    if (Killer.tag != "DieCollider") {
                        TapToStartText.SetActive(true);
                    }
                    else if (Killer.tag == "DieCollider") {
                        // Rises at 10 units per second until DiePos.y + ReviveY. It then drifts
                        // left at 7 units per second while x is above both 4 and DiePos.x -
                        // ReviveX.
                        if (transform.position.y < DiePos.y + ReviveY) {
                            transform.Translate(0f, 10 * Time.deltaTime, 0f);
                        }
                        else {
                            if (transform.position.x > 4f) {
                                if (transform.position.x > DiePos.x - ReviveX) {
                                    transform.Translate(-7 * Time.deltaTime, 0f, 0f);
                                }
                            }
                        }
                        if (transform.position.y >= DiePos.y + ReviveY) {
                            TapToStartText.SetActive(true);
                        }
                    }
                    // A tap restores colliders and gravity through reset and sets ReviveReady.
                    // After a DieCollider death the tap counts only once the rise has finished.
                    if (Input.touchCount > 0) {
                        Touch Tj = Input.touches[0];
                        switch (Tj.phase) {
                            case TouchPhase.Began:
                                if (Killer.tag != "DieCollider") {
                                    TapToStartText.SetActive(false);
                                    Physics2D.IgnoreLayerCollision(8, 10, false);
                                    ReviveReady = true;
                                    anim.Play(Animator.StringToHash("Idle"));
                                    reset();
                                    Touchended = true;
                                }
                                else {
                                    if (transform.position.y >= DiePos.y + ReviveY) {
                                        TapToStartText.SetActive(false);
                                        Physics2D.IgnoreLayerCollision(8, 10, false);
                                        ReviveReady = true;
                                        anim.Play(Animator.StringToHash("Idle"));
                                        reset();
                                        Touchended = true;
                                    }
                                }
                                break;
                            case TouchPhase.Moved:
                                break;
                            case TouchPhase.Canceled:
                                break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Hides collider child 0 and blocks jumping while the coin power starts. It resumes after a
    /// zero-length realtime wait and clears Stopped.
    /// </summary>
    IEnumerator Trasition() {
        transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        JumpAble = false;
        yield return new WaitForSecondsRealtime(0f);
        Stopped = false;
        JumpAble = true;
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// A DieCollider death always kills: the body becomes static with no gravity and Dead runs. Any
    /// other killer ends only the coin power when one is active, so the pet absorbs the hit.
    /// </summary>
    public void Die() {
        if (Killer.tag == "DieCollider") {
            anim.Play(Animator.StringToHash("Die"));
            Rb.gravityScale = 0f;
            Rb.bodyType = RigidbodyType2D.Static;
            Rb.velocity = Vector2.zero;
            Stopped = true;
            StartCoroutine(Dead());
            Alive = false;
        }
        else if (Killer.tag != "DieCollider") {
            if (DepleteCoinBar == false) {
                anim.Play(Animator.StringToHash("Die"));
                Rb.gravityScale = 0f;
                Rb.bodyType = RigidbodyType2D.Static;
                Rb.velocity = Vector2.zero;
                Stopped = true;
                StartCoroutine(Dead());
                Alive = false;
            }
            else {
                CoinsCollected = 0;
                PetManeger.PetDieAnim();
                DepleteCoinBar = false;
            }
        }
    }
    /// <summary>
    /// Called on the revive tap. It restores both colliders that Revive disabled, restarts music
    /// track 2 and returns gravity to the value used in normal play.
    /// </summary>
    void reset() {
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CapsuleCollider2D>().enabled = true;
        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(2);
        Rb.gravityScale = 3f;
    }
    /// <summary>
    /// Ignores layer 9–10 collisions for the whole dead period, hides both collider children and
    /// stores DiePos. After DieTime it fills RevivePopUp with the saved coin total and the current
    /// revive price.
    /// </summary>
    IEnumerator Dead() {
        Physics2D.IgnoreLayerCollision(9, 10, true);
        transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(1).gameObject.SetActive(false);

        // DiePos must be captured before the wait, because revive movement is measured from here.
        DiePos = transform.position;
        if (PauseCountDown.activeInHierarchy)
            PauseCountDown.SetActive(false);
        yield return new WaitForSeconds(DieTime);
        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(1);

        RevivePopUp.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
        RevivePopUp.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Empty + ReviveAmount;
        RevivePopUp.SetActive(true);
        Debug.Log("wda");
    }
    /// <summary>
    /// Logs the game over, shows the popup and fills score, coins and enemies. Child 3 appears only
    /// when the rounded score beats the saved HighScore, which is then saved and reported. Time is
    /// nearly frozen at the end.
    /// </summary>
    public void gameoverShow() {
        GameObject.Find("SDKManeger").GetComponent<SlotMachine>().registerEventLog("Gameover");
        CameraMovement.instance.GameOverPopUp.SetActive(true);
        GameObject.Find("SDKManeger").GetComponent<SlotMachine>().registerEventLog("CoinFillTimes_" + CoinFillTimes);
        // Comparison uses the rounded score, so 41.6 counts as 42 against a saved 41.
        if (Mathf.Round(ScoreCount) > PlayerPrefs.GetInt("HighScore")) {
            PlayerPrefs.SetInt("HighScore", (int)Mathf.Round(ScoreCount));
            GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(15);
            Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "LEADERBOARD_ID_PLACEHOLDER", success => { });
            CameraMovement.instance.GameOverPopUp.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
        }
        else {
            CameraMovement.instance.GameOverPopUp.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        }
        CameraMovement.instance.GameOverPopUp.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Empty + Mathf.Round(ScoreCount);
        CameraMovement.instance.GameOverPopUp.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = string.Empty + CoinsCount;
        CameraMovement.instance.GameOverPopUp.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = string.Empty + EnemiesKilled;
        DataManeger.UpdateLeaderBoard(3, CoinsCount);
        Time.timeScale = 0.00001f;
    }
    /// <summary>
    /// Runs only while the game-over popup is hidden, so repeated calls from Update add nothing
    /// once it is shown. With an interstitial loaded, the ad is shown and another is requested.
    /// Only the not-loaded path calls gameoverShow here.
    /// </summary>
    public void ShowGameOVer() {
        if (!CameraMovement.instance.GameOverPopUp.activeInHierarchy) {
            if (RevivePopUp.activeInHierarchy) {
                RevivePopUp.SetActive(false);
            }

            // ADManeger is given this component through its Obj field.
            GameObject.Find("SDKManeger").GetComponent<ADManeger>().Obj = this;
            if (GameObject.Find("SDKManeger").GetComponent<ADManeger>().interstitial.IsLoaded()) {
                GameObject.Find("SDKManeger").GetComponent<ADManeger>().interstitial.Show();
                GameObject.Find("SDKManeger").GetComponent<ADManeger>().RequestInterstitial();
            }
            else {
                gameoverShow();
            }
        }
    }

    /// <summary>
    /// Saves the return point, switches to flight with gravity 1 and moves the player to the first
    /// child of BonusLevelFlying. It then spawns bonus prefab 1 or 2 at (0, 40) and swaps
    /// BonuslevelNumber so the next stage uses the other prefab.
    /// </summary>
    void ReadyBonusLevel() {
        BonusLevelEndPos = transform.position;
        Flying = true;
        Rb.gravityScale = 1f;
        transform.position = BonusLevelFlying.transform.GetChild(0).position;
        Sun.gameObject.SetActive(true);
        Stopped = true;
        CameraMovement.instance.CamFreeze = false;
        anim.Play(Animator.StringToHash("Flying"));
        if (BonuslevelNumber == 1) {
            BonusLevelFlyingClone = GameObject.Instantiate(BonusLevelFlying, new Vector2(0f, 40f), Quaternion.identity);
        }
        else if (BonuslevelNumber == 2) {
            BonusLevelFlyingClone = Instantiate(BonusLevelFlying2, new Vector2(0f, 40f), Quaternion.identity);
        }
        if (BonuslevelNumber == 2) {
            BonuslevelNumber = 1;
        }
        else {
            if (BonuslevelNumber == 1) {
                BonuslevelNumber = 2;
            }
        }
    }
    /// <summary>
    /// Does nothing while a coin power is active. Otherwise it either updates the bar fill or, when
    /// the bar is full, advances PowerNumber: 1 starts a coin power, and 2 starts the bonus stage
    /// and resets to 0, so the two alternate. Every full bar also raises PowerThreshold toward its
    /// limit and calls PowerUps.SetPos.
    /// </summary>
    public void PowerManeger() {
        if (!DepleteCoinBar) {
            // Full means CoinsCollected is at least PowerThreshold, for example 300 / 300 = 1.
            if (CoinsCollected / PowerThreshold >= 1f) {
                PowerNumber += 1;
                CoinFillTimes += 1;
                if (PowerNumber >= 3) {
                    PowerNumber = 0;

                }
                else if (PowerNumber == 2) {
                    ReadyBonusLevel();
                    // Switches off PowerUps indexes 0, 1 and 2 before the bonus stage starts.
                    GetComponentInChildren<PowerUps>().disablePowerUps(0);
                    GetComponentInChildren<PowerUps>().disablePowerUps(1);
                    GetComponentInChildren<PowerUps>().disablePowerUps(2);
                    PowerBar.GetComponent<Image>().fillAmount = 1f;
                    DepleteCoinBar = true;
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(3);
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(7);
                    PowerNumber = 0;
                }
                else if (PowerNumber == 1) {
                    PetManeger.PetCatchAnim();
                    Stopped = true;
                    // The coin power stops the runner briefly through Trasition. It also grants
                    // two seconds without layer 9–10 collisions through Hurt(1) and shows the
                    // power effect through StartCoinPower.
                    StartCoroutine(Trasition());
                    PowerBar.GetComponent<Image>().fillAmount = 1f;
                    StartCoroutine(Hurt(1));
                    DepleteCoinBar = true;
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(3);
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(7);
                    StartCoroutine(StartCoinPower());
                }
                // The raise happens only below the limit, so a threshold of 280 with a limit of
                // 300 still grows to 330.
                if (PowerThreshold < PowerThresholdLimit) {
                    PowerThreshold += 50;
                }
                GetComponentInChildren<PowerUps>().SetPos();
            }
            else {
                PowerBar.GetComponent<Image>().fillAmount = CoinsCollected / PowerThreshold;
            }
        }
    }

    /// <summary>
    /// Shows child 3 of child 1 for two realtime seconds, unaffected by timeScale.
    /// </summary>
    IEnumerator StartCoinPower() {
        transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
        GetComponentInChildren<PowerUps>().SetPos();
        yield return new WaitForSecondsRealtime(2f);
        transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// First jump only: sets vertical velocity to JumpForce and marks Jumped. Landings and
    /// OnCollisionExit2D are what clear or set it otherwise.
    /// </summary>
    public void Jump() {
        if (Jumped == false) {
            if (JumpAble == true) {
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(1);
                if (DepleteCoinBar == false) {
                    Rb.velocity = new Vector2(0f, JumpForce);
                    anim.Play(Animator.StringToHash("Jump_2"));
                    Jumped = true;
                }
                else {
                    Rb.velocity = new Vector2(0f, JumpForce);
                    PetManeger.PetJumpAnim();
                    Jumped = true;
                }
            }
        }
    }
    /// <summary>
    /// Allowed once per airborne phase and only after Jump. It gives a weaker push of JumpForce - 4
    /// and reports achievement progress through DataManeger.OtherAchivements.
    /// </summary>
    public void DoubleJump() {
        if (DoubleJumped == false) {
            if (Jumped == true) {
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(2);
                if (DepleteCoinBar == false) {
                    Rb.velocity = new Vector2(0f, JumpForce - 4f);
                    anim.Play(Animator.StringToHash("Double_Jump"));
                    DoubleJumped = true;
                }
                else {
                    Rb.velocity = new Vector2(0f, JumpForce - 4f);
                    PetManeger.PetDoubleJumpAnim();
                    DoubleJumped = true;
                }
                DataManeger.OtherAchivements(1);
            }
        }
    }
    /// <summary>
    /// Mode 0 gives the hit blink: it clears Stopped and turns off layer 9–10 collisions. After an
    /// initial 0.1 s it alternates red and white six times at 0.1 s steps, then restores collisions
    /// after about 1.3 realtime seconds. Mode 1 only turns collisions off for 2 seconds.
    /// </summary>
    IEnumerator Hurt(int a) {
        if (a == 0) {
            Stopped = false;

            Physics2D.IgnoreLayerCollision(9, 10, true);
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;
            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }

            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;
            }

            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;
            }

            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.red;

            }
            yield return new WaitForSecondsRealtime(0.1f);
            for (int i = 0; i < SpritesParts.Length; i++) {
                SpritesParts[i].GetComponent<SpriteMeshInstance>().color = Color.white;

            }

            Physics2D.IgnoreLayerCollision(9, 10, false);


        }
        else if (a == 1) {
            Physics2D.IgnoreLayerCollision(9, 10, true);
            yield return new WaitForSecondsRealtime(2f);
            Physics2D.IgnoreLayerCollision(9, 10, false);
        }


    }
    /// <summary>
    /// Needs at least ReviveAmount coins in DataManeger.TotalCoins, and otherwise opens
    /// BuyCoinsPopup. On success it reports the price, doubles it, refills the countdown and
    /// removes the killer's enemy group. It then makes the body dynamic and collider-free, with
    /// both layer pairs ignored, so the Update revive branch can move it. Alive stays false until
    /// startGame.
    /// </summary>
    public void Revive() {
        if (DataManeger.TotalCoins - ReviveAmount >= 0) {
            GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(14);
            anim.Play(Animator.StringToHash("Revive"));

            Stopped = true;
            RevivePopUp.SetActive(false);
            // Reports the price before it doubles below, so the first revive reports 10.
            DataManeger.UpdateLeaderBoard(4, ReviveAmount);

            ReviveAmount *= 2;
            RevivePopUp.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Image>().fillAmount = 1f;
            CameraMovement.instance.CamFreeze = false;
            Physics2D.IgnoreLayerCollision(9, 10, true);
            Physics2D.IgnoreLayerCollision(8, 10, true);
            Alive = false;
            if (Killer.tag != "DieCollider") {
                // The group to disable depends on the killer: for an enemy, its parent when named
                // enemies; for a hazard, the sibling at index 1 when it has that name.
                if (Killer.transform.parent.gameObject.name == "enemies") {
                    Killer.transform.parent.gameObject.SetActive(false);
                }
            }
            else {
                if (Killer.transform.parent.GetChild(1).gameObject.name == "enemies") {
                    Killer.transform.parent.GetChild(1).gameObject.SetActive(false);
                }
            }
            Rb.bodyType = RigidbodyType2D.Dynamic;
            CameraMovement.instance.GameOverPopUp.SetActive(false);
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CapsuleCollider2D>().enabled = false;
            Revived = true;
        }
        else {
            BuyCoinsPopup.SetActive(true);
        }
    }
    /// <summary>
    /// 1 opens the shop in place of BuyCoinsPopup, 2 closes BuyCoinsPopup and 3 closes the shop.
    /// Any other value does nothing.
    /// </summary>
    public void handlePopup(int a) {
        switch (a) {
            case 1:
                Shop.SetActive(true);
                BuyCoinsPopup.SetActive(false);
                break;
            case 2:
                BuyCoinsPopup.SetActive(false);
                break;
            case 3:
                Shop.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Only while grounded and moving. It hides collider child 0 and shows child 1 until Update
    /// sees SlideDetector turn off.
    /// </summary>
    public void Slide() {
        if (!Stopped) {
            if (!DoubleJumped && !Jumped) {
                DoubleJumped = false;
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(3);
                transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                Slidding = true;
                Jumped = false;
                if (DepleteCoinBar == false) {
                    // Random.Range with integers excludes the upper bound, so this picks 2 or 3,
                    // one of the two slide animations.
                    int a = UnityEngine.Random.Range(2, 4);

                    if (a == 2) {
                        anim.Play(Animator.StringToHash("Slide_2(Side-pass)"));
                    }
                    else if (a == 3) {
                        anim.Play(Animator.StringToHash("Slide_3(flat)"));
                    }
                    transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                }
                else {
                    PetManeger.PetSlideAnim();
                    transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Waits 1.5 seconds of scaled time, then destroys the given object if it still exists.
    /// </summary>
    IEnumerator DestroyEnemyParticle(GameObject Col) {
        yield return new WaitForSeconds(1.5f);
        if (Col.gameObject != null)
            Destroy(Col.gameObject);
    }
    /// <summary>
    /// Final step of a revive, triggered by the end of PauseCountDown. It restores Alive, colliders
    /// and full health, clears the revive flags and runs the hit blink so layer 9–10 collisions
    /// stay off for a moment.
    /// </summary>
    public void startGame() {
        anim.Play(Animator.StringToHash("Run-3"));        
        Stopped = false;
        Alive = true;
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CapsuleCollider2D>().enabled = true;
        Revived = false;
        ReviveReady = false;
        StartCoroutine(Hurt(0));
        Health = TotalHealth;
        HealthBar.fillAmount = Health / TotalHealth;
    }
    void OnCollisionEnter2D(Collision2D Col) {
        // Hitting BonusLevelEnd during flight reverses ReadyBonusLevel. It restores gravity 3 and
        // the saved position, and it empties the coin bar and ends the coin power. It also
        // destroys the stage instance, returns to music track 2 and re-enables the camera's first
        // two children.
        if (Flying == true) {
            if (Col.gameObject.tag == "BonusLevelEnd") {
                PowerupIcon.sprite = PetManeger.SelectedIcon;
                Rb.velocity = Vector2.zero;
                Rb.gravityScale = 3f;
                transform.position = BonusLevelEndPos;
                Stopped = false;
                Flying = false;
                Sun.gameObject.SetActive(false);
                DepleteCoinBar = false;
                CoinsCollected = 0;
                PowerBar.GetComponent<Image>().fillAmount = 0f;
                StartCoroutine(Hurt(0));
                Destroy(BonusLevelFlyingClone);
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(2);
                CameraMovement.instance.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                CameraMovement.instance.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        // The left collider stops the runner and pushes it back at 16 units per second.
        // OnCollisionExit2D clears Stopped when contact ends.
        if (Col.gameObject.tag == "LeftCollider") {
            Stopped = true;
            Rb.velocity = new Vector2(-16f, 0f);
        }
        // Any of three contacts ends revive positioning once the player is tapped ready: a Static
        // object, a layer 8 object or a SlopUp in OnCollisionStay2D. Each refills health and
        // starts the countdown.
        if (Col.gameObject.tag == "Static" && !Alive && ReviveReady) {
            Health = TotalHealth;
            HealthBar.fillAmount = Health / TotalHealth;
            PauseCountDown.SetActive(true);
            //Part of The Reveiving Process.


        }



        // Hits from layer 9 count only while Alive. DieCollider kills outright, objects with Enemy
        // are resolved by shield, slide or jump, and any other layer 9 object is a hazard.
        if (Col.gameObject.layer == 9 && Alive) {
            if (Col.gameObject.tag == "DieCollider") {
                Debug.Log("Die");
                Killer = Col.gameObject;
                Die();
            }
            else if (Col.gameObject.GetComponent<Enemy>() != null) {
                // With the shield on, every enemy is destroyed for 20 points and counted. The
                // player bounces at JumpForce unless sliding, and the collision pair is ignored so
                // the destroyed body cannot hit again.
                if (transform.GetChild(0).GetComponent<PowerUps>().Shield == true) {
                    EnemiesKilled++;
                    Debug.Log("new");
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(5);
                    if (!SlideDetector.activeInHierarchy) {
                        Rb.velocity = new Vector2(0f, JumpForce);
                        if (!DepleteCoinBar) {
                            anim.Play(Animator.StringToHash("Jump_2"));
                        }
                        else {
                            PetManeger.PetJumpAnim();
                        }
                    }
                    if (Col.gameObject.name == "GreenEnemy") {
                        Debug.Log("new");
                        Instantiate(CameraMovement.instance.GreenDestroyParticle, new Vector2(Col.transform.position.x, Col.transform.position.y + 1f), Quaternion.identity);
                    }
                    else if (Col.gameObject.name == "PurpleEnemy") {
                        Debug.Log("new");
                        Instantiate(CameraMovement.instance.PurpleDestroyParticle, new Vector2(Col.transform.position.x, Col.transform.position.y + 1f), Quaternion.identity);
                    }
                    else
                        Debug.Log("new");
                    DataManeger.UpdateLeaderBoard(2, 0);
                    ScoreCount += 20f;
                    StartCoroutine(DestroyEnemyParticle(Col.gameObject));
                    Destroy(Col.gameObject);
                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Col.collider, true);
                }
                else {
                    // Without the shield, an enemy is beaten when the player is sliding or
                    // airborne. On the ground it removes an active coin power first, and otherwise
                    // costs one Health.
                    if (transform.GetChild(0).GetComponent<PowerUps>().Shield == true || SlideDetector.activeInHierarchy || Jumped) {
                        EnemiesKilled++;
                        Debug.Log("Here");
                        GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(5);
                        if (!SlideDetector.activeInHierarchy) {
                            Rb.velocity = new Vector2(0f, JumpForce);
                            if (!DepleteCoinBar) {
                                anim.Play(Animator.StringToHash("Run-3"));
                                anim.Play(Animator.StringToHash("Jump_2"));
                            }
                            else {
                                PetManeger.PetIdleAnim();
                                PetManeger.PetJumpAnim();
                            }
                        }
                        if (Col.gameObject.name == "GreenEnemy") {
                            Instantiate(CameraMovement.instance.GreenDestroyParticle, new Vector2(Col.transform.position.x, Col.transform.position.y + 1f), Quaternion.identity);
                        }
                        if (Col.gameObject.name == "PurpleEnemy") {
                            Instantiate(CameraMovement.instance.PurpleDestroyParticle, new Vector2(Col.transform.position.x, Col.transform.position.y + 1f), Quaternion.identity);
                        }
                        DataManeger.UpdateLeaderBoard(2, 0);
                        ScoreCount += 20f;
                        StartCoroutine(DestroyEnemyParticle(Col.gameObject));
                        Destroy(Col.gameObject);
                        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Col.transform.GetComponent<Collider2D>());
                    }
                    else if (SlideDetector.activeInHierarchy == false) {
                        if (Jumped == false) {
                            if (DepleteCoinBar == true) {
                                Physics2D.IgnoreLayerCollision(9, 10, true);
                                DepleteCoinBar = false;
                                PetManeger.PetDieAnim();
                                CoinsCollected = 0f;
                                PowerBar.GetComponent<Image>().fillAmount = 0f;
                                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(2);
                                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(8);
                                StartCoroutine(Hurt(0));
                                PowerupIcon.sprite = FlyingIcon;
                                StartCoroutine(StartCoinPower());
                            }
                            else {
                                // With TotalHealth 3, a hit drops Health to 2 and the bar to about
                                // 0.67. It ignores that enemy's collider and layer 9 during the
                                // blink, and Health 0 calls Die with this enemy as Killer.
                                Health -= 1f;
                                if (Health > 0f) {
                                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Col.transform.GetComponent<Collider2D>());
                                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(8);
                                    Physics2D.IgnoreLayerCollision(9, 10, true);
                                    StartCoroutine(Hurt(0));
                                }
                                else {
                                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().MainSource.Stop();
                                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(6);
                                    Debug.Log("Die");
                                    Killer = Col.gameObject;
                                    Die();
                                }

                            }
                        }
                    }

                }
            }
            else if (transform.GetChild(0).GetComponent<PowerUps>().Shield == true) {
                Col.transform.GetComponent<BoxCollider2D>().enabled = false;
            }
            else if (DepleteCoinBar == true) {
                Physics2D.IgnoreLayerCollision(9, 10, true);
                DepleteCoinBar = false;
                PetManeger.PetDieAnim();
                CoinsCollected = 0f;
                StartCoroutine(StartCoinPower());
                PowerBar.GetComponent<Image>().fillAmount = 0f;
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().Music(2);
                GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(8);
                StartCoroutine(Hurt(0));
                PowerupIcon.sprite = FlyingIcon;
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Col.transform.GetComponent<Collider2D>());
            }
            else {
                Health -= 1f;
                Debug.Log("Die");
                if (Health > 0f) {
                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), Col.transform.GetComponent<Collider2D>());
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(8);
                    Physics2D.IgnoreLayerCollision(9, 10, true);
                    StartCoroutine(Hurt(0));
                }
                else {
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().MainSource.Stop();
                    GameObject.Find("SDKManeger").GetComponent<SoundManeger>().SFX(6);
                    Killer = Col.gameObject;
                    Die();
                }
            }
            // Keeps the bar in step with Health for every layer 9 hit handled above.
            HealthBar.fillAmount = Health / TotalHealth;
        }



        // Layer 8 contacts end the revive when ReviveReady is set. Otherwise they end a jump. A
        // landing while Stopped goes straight to Idle.
        if (Col.gameObject.layer == 8) {
            if (!Alive && ReviveReady) {
                Health = TotalHealth;
                HealthBar.fillAmount = Health / TotalHealth;
                PauseCountDown.SetActive(true);

                //Part of The Reveiving Process.


            }
            else if (Jumped) {
                if (!Stopped) {
                    // Landing on a JumpingPlatform counts only if the platform's y is below the
                    // player's y + 1.5, or + 2.5 in pet mode. With the player at y 3, a platform
                    // at y 4 lands and one at y 5 does not. A platform whose parent is tagged
                    // SlopUp always lands and sets OnSlop.
                    if (Col.gameObject.tag == "JumpingPlatform" && !WallDetector.activeInHierarchy) {
                        Debug.Log("Jumping Platform");
                        if (Col.transform.parent.tag != "SlopUp") {
                            if (DepleteCoinBar) {
                                if (Col.gameObject.transform.position.y < transform.position.y + 2.5f) {
                                    Debug.Log(Col.gameObject.transform.position.y);
                                    Debug.Log(transform.position.y);
                                    Jumped = false;
                                    DoubleJumped = false;
                                    PetManeger.PetRunAnim();
                                }
                            }
                            if (!DepleteCoinBar) {
                                if (Col.gameObject.transform.position.y < transform.position.y + 1.5f) {
                                    Debug.Log(Col.gameObject.transform.position.y);
                                    Debug.Log(transform.position.y);
                                    Jumped = false;
                                    DoubleJumped = false;
                                    anim.Play(Animator.StringToHash("Run-3"));
                                }
                            }
                        }
                        else {
                            OnSlop = true;
                            if (DepleteCoinBar) {

                                Debug.Log(Col.gameObject.transform.position.y);
                                Debug.Log(transform.position.y);
                                Jumped = false;
                                DoubleJumped = false;
                                PetManeger.PetRunAnim();
                            }
                            else {
                                Debug.Log(Col.gameObject.transform.position.y);
                                Debug.Log(transform.position.y);
                                Jumped = false;
                                DoubleJumped = false;
                                anim.Play(Animator.StringToHash("Run-3"));
                            }
                        }
                    }
                    else if (!WallDetector.activeInHierarchy) {
                        if (!DepleteCoinBar) {
                            anim.Play(Animator.StringToHash("Run-3"));
                        }
                        else {
                            PetManeger.PetRunAnim();
                        }
                        Jumped = false;
                        DoubleJumped = false;
                    }
                }
                else {
                    Jumped = false;
                    DoubleJumped = false;
                    if (!DepleteCoinBar) {
                        anim.Play(Animator.StringToHash("Idle"));
                    }
                    else {
                        PetManeger.PetIdleAnim();
                    }

                }
            }
        }
    }

    /// <summary>
    /// Repeats the landing check each contact frame. A landing missed by OnCollisionEnter2D, for
    /// example through the height test, can then complete while contact lasts. Layer 8 contact also
    /// restores JumpAble.
    /// </summary>
    void OnCollisionStay2D(Collision2D Col) {
        // SlopUp contact keeps OnSlop set for the whole contact. It also serves as a revive
        // landing when ReviveReady is set.
        if (Col.gameObject.tag == "SlopUp") {
            if (!Alive && ReviveReady) {
                Health = TotalHealth;
                HealthBar.fillAmount = Health / TotalHealth;
                PauseCountDown.SetActive(true);

                //Part of The Reveiving Process.


            }
            OnSlop = true;
        }
        if (Col.gameObject.layer == 8) {
            if (!Alive && ReviveReady) {
                Health = TotalHealth;
                HealthBar.fillAmount = Health / TotalHealth;
                PauseCountDown.SetActive(true);

                //Part of The Reveiving Process.


            }
            else if (Alive) {
                JumpAble = true;
                if (Jumped == true && !Stopped) {
                    if (Col.gameObject.tag == "JumpingPlatform" && !WallDetector.activeInHierarchy) {
                        if (Col.transform.parent.tag == "SlopUp") {
                            OnSlop = true;
                        }
                        if (DepleteCoinBar) {
                            if (Col.gameObject.transform.position.y < transform.position.y + 2.5f) {
                                Jumped = false;
                                DoubleJumped = false;
                                if (DepleteCoinBar) {
                                    PetManeger.PetRunAnim();
                                }
                            }
                        }
                        if (!DepleteCoinBar) {
                            if (Col.gameObject.transform.position.y < transform.position.y + 1.5f) {
                                Jumped = false;
                                DoubleJumped = false;
                                anim.Play(Animator.StringToHash("Run-3"));
                            }
                        }
                    }
                }
            }           
        }
    }

    /// <summary>
    /// Leaving the left collider lets the runner move again. Leaving a SlopUp surface, or a child
    /// of one, ends the slope speed bonus.
    /// </summary>
    void OnCollisionExit2D(Collision2D Col) {
        if (Col.gameObject.tag == "LeftCollider") {
            Stopped = false;
        }

        if (Col.transform.parent.tag == "SlopUp") {
            OnSlop = false;
        }
        if (Col.gameObject.tag == "SlopUp") {
            OnSlop = false;
        }
        // Leaving a layer 8 surface with upward speed above 10.5 marks the player airborne without
        // Jump. This covers launches from other forces and enables the double-jump swipe.
        if (Col.gameObject.layer == 8) {
            if (Alive) {
                if (Rb.velocity.y > 10.5f) {
                    Jumped = true;
                }
            }
        }
    }
}
