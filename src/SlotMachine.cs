/*
 * Keeps its object alive across scene loads, stores that object in the static SDKManeger, opens a
 * Google Analytics session at start, logs a "Splash" screen ten seconds later, and stops the
 * session when the application quits.
 */
using UnityEngine;

public class SlotMachine : MonoBehaviour
{
    public static GameObject SDKManeger;
    public GoogleAnalyticsV3 googleAnalytics;


    void Start()
    {
        SDKManeger = this.gameObject;
        DontDestroyOnLoad(this);

        googleAnalytics.StartSession();


        Invoke("preRegister",10);

    }

    void preRegister() {
        registerEventLog("Splash");
    }
    public void registerEventLog(string str) {
        Debug.Log(str);
        googleAnalytics.LogScreen(str);

    }

    int getSelectedTheme(){
        return  Random.Range(1, 3);
    }

    public void OnApplicationQuit() {
        googleAnalytics.StopSession();
    }



}
