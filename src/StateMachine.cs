/*
 * Holds the game state in a static field behind the static State property, so any code can read or
 * set it without an instance. The state stays Playing, the first enum value, until something sets
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Statemachine : MonoBehaviour
{
    public enum GameState { Playing, Paused, GameOver };
    public static GameState selectedState;
    public static Statemachine instance;
    private void Start() {
        instance = this;
    }
    public static GameState State
    {
        get
        {
            return selectedState;
        }
        set
        {
            selectedState = value;
           
        }
    }
        
    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator Reseted() {
        yield return new WaitForSecondsRealtime(0.2f);
    }
}
