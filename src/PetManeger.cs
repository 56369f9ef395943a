/*
 * Keeps track of which of three pets the player uses, saves that choice with PlayerPrefs, and
 * plays the matching animation on the player. Start restores or sets the saved choice and picks
 * its icon, while a coroutine finds the player's PlayerMovement. The static animation methods all
 * switch on the shared SelectedPet and play a state on Player's animator, so they only work once
 * that coroutine has set Player.
 */
using UnityEngine;
using System.Collections;

public class PetManeger : MonoBehaviour {
    /// <summary>
    /// Shared by every instance and by the static methods; the code only ever sets it to 1, 2 or 3,
    /// and any other value makes Icon and the Pet*Anim methods do nothing.
    /// </summary>
    public  static int SelectedPet;
    public Sprite[] PetIcon;

    /// <summary>
    /// Only Icon sets this, so calling SwitchPet alone leaves it showing the previous pet until
    /// Icon runs again.
    /// </summary>
    public static Sprite SelectedIcon;
    [SerializeField]
    static PlayerMovement Player;
	// Use this for initialization
	void Start () {
        // The coroutine runs up to its first yield and then returns here, so Player is not yet
        // assigned when Start finishes.
        StartCoroutine(LoadStuff());
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 means nothing was saved yet: pet 1
        // becomes the default and is written back. A saved 2 is simply restored.
        if(PlayerPrefs.GetInt("SelectedPet") == 0)
        {
            SelectedPet = 1;
            PlayerPrefs.SetInt("SelectedPet", SelectedPet);
        }
        else
        {
            SelectedPet = PlayerPrefs.GetInt("SelectedPet");
        }
        Icon();


    }
    /// <summary>
    /// Only 1, 2 or 3 change the selection and its saved value; for example, SwitchPet(5) leaves
    /// both unchanged.
    /// </summary>
    public static  void SwitchPet(int a)
    {
        switch (a)
        {
            case 1:
                SelectedPet = 1;
                PlayerPrefs.SetInt("SelectedPet", SelectedPet);
                break;
            case 2:
                SelectedPet = 2;
                PlayerPrefs.SetInt("SelectedPet", SelectedPet);
                break;
            case 3:
                SelectedPet = 3;
                PlayerPrefs.SetInt("SelectedPet", SelectedPet);
                break;


        }
    }
    IEnumerator LoadStuff()
    {
        // Pausing here defers the lookup until after Start has returned, when
        // CameraMovement.instance is expected to exist.
        yield return CameraMovement.instance;
        Player =CameraMovement.instance.Player.GetComponent<PlayerMovement>();

    }
    // Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// Maps pet n to PetIcon[n - 1], so pet 3 needs at least three sprites assigned in the array.
    /// </summary>
    public void Icon()
    {
        switch (SelectedPet)
        {

            case 1:
                  SelectedIcon = PetIcon[0];
                break;
            case 2:
                SelectedIcon = PetIcon[1];
                break;
            case 3:
                SelectedIcon = PetIcon[2];
                break;


        }
    }
    /// <summary>
    /// Each Pet*Anim method hashes the state name for the current pet with Animator.StringToHash
    /// and plays it at once on Player.anim. Selections outside 1 to 3 play nothing.
    /// </summary>
    public static void PetDieAnim()
    {
        switch (SelectedPet)
        {

            case 1:
                Player.anim.Play(Animator.StringToHash("Die_Tiger"));
                break;
            case 2:
                Player.anim.Play(Animator.StringToHash("B-TigerDie"));
                break;
            case 3:
                Player.anim.Play(Animator.StringToHash("Wolf_vanish"));
                break;


        }
    }
    public static void PetRunAnim()
    {
        switch (SelectedPet)
        {

            case 1:
                Player.anim.Play(Animator.StringToHash("Tiger_Run_3"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerRun"));
                break;
            case 3:


                Player.anim.Play(Animator.StringToHash("Wolf_run"));
                break;


        }
    }
    public static void PetIdleAnim()
    {
        switch (SelectedPet)
        {

            case 1:


                Player.anim.Play(Animator.StringToHash("Tiger_Idle"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerIdle"));
                break;
            case 3:
                
                Player.anim.Play(Animator.StringToHash("Wolf_idel"));
                break;


        }
    }
    public static void PetJumpAnim()
    {
        switch (SelectedPet)
        {

            case 1:

                Player.anim.Play(Animator.StringToHash("Tiger_jump"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerJump"));
                break;
            case 3:
               
                Player.anim.Play(Animator.StringToHash("Wolf_Jump"));

                break;


        }
    }
    public static void PetDoubleJumpAnim()
    {
        switch (SelectedPet)
        {

            case 1:

                Player.anim.Play(Animator.StringToHash("Tiger_Double-jump"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerDoubleJump"));
                break;
            case 3:
                

                Player.anim.Play(Animator.StringToHash("Wolf_Double-jump"));
                break;


        }
    }
    public static void PetSlideAnim()
    {
        switch (SelectedPet)
        {

            case 1:

                Player.anim.Play(Animator.StringToHash("Tiger_slide"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerSlide"));
                break;
            case 3:
               
                Player.anim.Play(Animator.StringToHash("Wolf_slide"));
                break;


        }
    }
    /// <summary>
    /// Follows the same per-pet pattern as the other animation methods.
    /// </summary>
    public static void PetCatchAnim()
    {
        switch (SelectedPet)
        {

            case 1:


                Player.anim.Play(Animator.StringToHash("Tiger_Catch"));
                break;
            case 2:

                Player.anim.Play(Animator.StringToHash("B-TigerCatch"));
                break;
            case 3:
                
                Player.anim.Play(Animator.StringToHash("Wolf_run"));
                break;


        }
    }
}
