/*
 * Keeps the player's lifetime statistics and power-up durations as static integers mirrored in
 * PlayerPrefs, so any script can read or change them without a reference to this component. Start,
 * and the static load, fill every field from storage and write defaults for keys that are missing
 * or zero. UpdateLeaderBoard and OtherAchivements raise a counter, save it straight back, then
 * report scores and achievements through Unity's Social API. BuyPet records a purchase flag and
 * calls PetManeger, and PowerupManeger raises one stored duration per call.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class DataManeger : MonoBehaviour
{
    /// <summary>
    /// Each field is read from PlayerPrefs when the class is first used; GetInt returns 0 for a key
    /// that was never saved, so on a fresh install every field here starts at 0 until Start or load
    /// runs.
    /// </summary>
    public static int TimesPlayed = PlayerPrefs.GetInt("TimesPlayed");
    public static int TotalEnemiesKilled = PlayerPrefs.GetInt("TotalEnemiesKilled");
    public static int CoinsSpent = PlayerPrefs.GetInt("CoinsSpent");
    public static int TotalCoins = PlayerPrefs.GetInt("TotalCoins");
    public static int PowerUpCollected = PlayerPrefs.GetInt("PowerUpCollected");
    public static int TotalCoinsCollected = PlayerPrefs.GetInt("TotalCoinsCollected");
    public static int DoubleJumpDone = PlayerPrefs.GetInt("DoubleJumpDone");
    /// <summary>
    /// The three durations below are set to 4 by Start or load when stored as 0, and grow by one
    /// with each PowerupManeger call.
    /// </summary>
    public static int MagnetDuration = PlayerPrefs.GetInt("MagnetDuration");
    public static int Duration2x = PlayerPrefs.GetInt("Duration2x");
    public static int ShieldDuration = PlayerPrefs.GetInt("ShieldDuration");
    // Start is called before the first frame update
    private void Start()
    {
        // A missing key and a stored 0 look the same to GetInt, so both take this branch; for the
        // counters it only writes 0, so the key exists from now on and the value does not change.
        if (PlayerPrefs.GetInt("TimesPlayed") == 0)
        {
            TimesPlayed = 0;
            PlayerPrefs.SetInt("TimesPlayed", TimesPlayed);
        }
        else
        {
            TimesPlayed = PlayerPrefs.GetInt("TimesPlayed");
        }

        if (PlayerPrefs.GetInt("TotalEnemiesKilled") == 0)
        {
            TotalEnemiesKilled = 0;
            PlayerPrefs.SetInt("TotalEnemiesKilled", TotalEnemiesKilled);
        }
        else
        {
            TotalEnemiesKilled = PlayerPrefs.GetInt("TotalEnemiesKilled");
        }

        if (PlayerPrefs.GetInt("CoinsSpent") == 0)
        {
            CoinsSpent = 0;
            PlayerPrefs.SetInt("CoinsSpent", CoinsSpent);
        }
        else
        {
            CoinsSpent = PlayerPrefs.GetInt("CoinsSpent");
        }
        
        if (PlayerPrefs.GetInt("TotalCoins") == 0)
        {
            TotalCoins = 0;
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        }
        else
        {
            TotalCoins = PlayerPrefs.GetInt("TotalCoins");
        }
        
        if (PlayerPrefs.GetInt("PowerUpCollected") == 0)
        {
            PowerUpCollected = 0;
            PlayerPrefs.SetInt("PowerUpCollected", PowerUpCollected);
        }
        else
        {
            PowerUpCollected = PlayerPrefs.GetInt("PowerUpCollected");
        }
        
        if (PlayerPrefs.GetInt("TotalCoinsCollected") == 0)
        {
            TotalCoinsCollected = 0;
            PlayerPrefs.SetInt("TotalCoinsCollected", TotalCoinsCollected);
        }
        else
        {
            TotalCoinsCollected = PlayerPrefs.GetInt("TotalCoinsCollected");
        }
        
        if (PlayerPrefs.GetInt("DoubleJumpDone") == 0)
        {
            DoubleJumpDone = 0;
            PlayerPrefs.SetInt("DoubleJumpDone", DoubleJumpDone);
        }
        else
        {
            DoubleJumpDone = PlayerPrefs.GetInt("DoubleJumpDone");
        }

        // Durations treat 0 as unset and store 4 instead. For example, on first launch
        // MagnetDuration becomes 4, and after one PowerupManeger(2) call it is 5 both in memory
        // and in storage. Start and load never leave a duration at 0.
        if (PlayerPrefs.GetInt("MagnetDuration") == 0)
        {
            MagnetDuration = 4;
            PlayerPrefs.SetInt("MagnetDuration", MagnetDuration);
        }
        else
        {
            MagnetDuration = PlayerPrefs.GetInt("MagnetDuration");
        }

        if (PlayerPrefs.GetInt("Duration2x") == 0)
        {
            Duration2x = 4;
            PlayerPrefs.SetInt("Duration2x", Duration2x);
        }
        else
        {
            Duration2x = PlayerPrefs.GetInt("Duration2x");
        }

        if (PlayerPrefs.GetInt("ShieldDuration") == 0)
        {
            ShieldDuration = 4;
            PlayerPrefs.SetInt("ShieldDuration", ShieldDuration);
        }
        else
        {
            ShieldDuration = PlayerPrefs.GetInt("ShieldDuration");
        }
    }

    /// <summary>
    /// Repeats Start's steps one for one, but as a static method it can refresh the fields without
    /// an instance. Any change to a key or a default has to be made in both places.
    /// </summary>
    public static void load()
    {
        if (PlayerPrefs.GetInt("TimesPlayed") == 0)
        {
            TimesPlayed = 0;
            PlayerPrefs.SetInt("TimesPlayed", TimesPlayed);
        }
        else
        {
            TimesPlayed = PlayerPrefs.GetInt("TimesPlayed");
        }

        if (PlayerPrefs.GetInt("TotalEnemiesKilled") == 0)
        {
            TotalEnemiesKilled = 0;
            PlayerPrefs.SetInt("TotalEnemiesKilled", TotalEnemiesKilled);
        }
        else
        {
            TotalEnemiesKilled = PlayerPrefs.GetInt("TotalEnemiesKilled");
        }

        if (PlayerPrefs.GetInt("CoinsSpent") == 0)
        {
            CoinsSpent = 0;
            PlayerPrefs.SetInt("CoinsSpent", CoinsSpent);
        }
        else
        {
            CoinsSpent = PlayerPrefs.GetInt("CoinsSpent");
        }
        
        if (PlayerPrefs.GetInt("TotalCoins") == 0)
        {
            TotalCoins = 0;
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        }
        else
        {
            TotalCoins = PlayerPrefs.GetInt("TotalCoins");
        }
        
        if (PlayerPrefs.GetInt("PowerUpCollected") == 0)
        {
            PowerUpCollected = 0;
            PlayerPrefs.SetInt("PowerUpCollected", PowerUpCollected);
        }
        else
        {
            PowerUpCollected = PlayerPrefs.GetInt("PowerUpCollected");
        }
        
        if (PlayerPrefs.GetInt("TotalCoinsCollected") == 0)
        {
            TotalCoinsCollected = 0;
            PlayerPrefs.SetInt("TotalCoinsCollected", TotalCoinsCollected);
        }
        else
        {
            TotalCoinsCollected = PlayerPrefs.GetInt("TotalCoinsCollected");
        }
        
        if (PlayerPrefs.GetInt("DoubleJumpDone") == 0)
        {
            DoubleJumpDone = 0;
            PlayerPrefs.SetInt("DoubleJumpDone", DoubleJumpDone);
        }
        else
        {
            DoubleJumpDone = PlayerPrefs.GetInt("DoubleJumpDone");
        }

        if (PlayerPrefs.GetInt("MagnetDuration") == 0)
        {
            MagnetDuration = 4;
            PlayerPrefs.SetInt("MagnetDuration", MagnetDuration);
        }
        else
        {
            MagnetDuration = PlayerPrefs.GetInt("MagnetDuration");
        }

        if (PlayerPrefs.GetInt("Duration2x") == 0)
        {
            Duration2x = 4;
            PlayerPrefs.SetInt("Duration2x", Duration2x);
        }
        else
        {
            Duration2x = PlayerPrefs.GetInt("Duration2x");
        }

        if (PlayerPrefs.GetInt("ShieldDuration") == 0)
        {
            ShieldDuration = 4;
            PlayerPrefs.SetInt("ShieldDuration", ShieldDuration);
        }
        else
        {
            ShieldDuration = PlayerPrefs.GetInt("ShieldDuration");
        }
    }
    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// The first argument picks the case: 1 raises TimesPlayed, 2 raises TotalEnemiesKilled, 3 adds
    /// coins to both coin totals, and 4 moves coins from TotalCoins to CoinsSpent. Any other value
    /// does nothing. The second argument is the coin amount and is read only by cases 3 and 4. Each
    /// case saves its field at once and reports to the Social API with empty callbacks, so the
    /// outcome of a report is ignored.
    /// </summary>
    public static void UpdateLeaderBoard(int a, int b)
    {
        switch (a)
        {
            case 1:
                TimesPlayed++;
                PlayerPrefs.SetInt("TimesPlayed", TimesPlayed);
                // The running lifetime total is sent, not a per-run value.
                Social.ReportScore(TimesPlayed, "LEADERBOARD_TOTAL_TIMES_PLAYED_ID", success => { });
                Debug.Log(PlayerPrefs.GetInt("TimesPlayed"));
                // Progress 100 marks an achievement complete. It is re-reported on every call once
                // the threshold is reached, not only when it is first crossed. At 120 plays, both
                // this report and the 50-play report are sent each time.
                if (TimesPlayed >= 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_100_PLAYS_ID", 100, success => { });
                }

                if (TimesPlayed >= 50)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_50_PLAYS_ID", 100, success => { });
                }
                break;
            case 2:
                TotalEnemiesKilled++;
                PlayerPrefs.SetInt("TotalEnemiesKilled", TotalEnemiesKilled);
                Debug.Log(PlayerPrefs.GetInt("TotalEnemiesKilled"));
                
                // Sent on every kill with no threshold, so the first call already completes it.
                Social.ReportProgress("ACHIEVEMENT_DIE_ONCE_ID", 100, success => { });
                Social.ReportScore(PlayerPrefs.GetInt("TotalEnemiesKilled"), "LEADERBOARD_TOTAL_ENEMIES_KILLED_ID",
                    success => { });
                if (TotalEnemiesKilled >= 10)
                {
                    Social.ReportProgress("ACHIEVEMENT_KILL_10_ENEMIES_ID", 100, success => { });
                }

                if (TotalEnemiesKilled >= 50)
                {
                    Social.ReportProgress("ACHIEVEMENT_KILL_50_ENEMIES_ID", 100, success => { });
                }

                if (TotalEnemiesKilled >= 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_KILL_100_ENEMIES_ID", 100, success => { });
                }
                break;
            case 3:
                // TotalCoins is the spendable balance and TotalCoinsCollected the lifetime sum.
                // Both rise by b here, but only the balance drops in case 4, so spending never
                // lowers the leaderboard or achievement count. For example, with 80 collected and
                // b = 50, the sum becomes 130 and the 100-coin report is sent.
                TotalCoins += b;
                TotalCoinsCollected += b;
                Debug.Log(b);
                PlayerPrefs.SetInt("TotalCoins", TotalCoins);
                PlayerPrefs.SetInt("TotalCoinsCollected", TotalCoinsCollected);
                Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
                Debug.Log(TotalCoinsCollected);
                
                Social.ReportScore(TotalCoinsCollected, "LEADERBOARD_TOTAL_COINS_COLLECTED_ID", success => { });

                // Each threshold is checked on its own, so their order does not matter; every
                // threshold that has been reached is reported on each call.
                if (TotalCoinsCollected >= 10000)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_10K_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 500)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_500_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_100_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 1000)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_1K_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 50000)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_50K_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 5000)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_5K_COINS_ID", 100, success => { });
                }

                if (TotalCoinsCollected >= 25000)
                {
                    Social.ReportProgress("ACHIEVEMENT_OVER_25K_COINS_ID", 100, success => { });
                }
                break;
            case 4:
                // Spending moves b from the balance to CoinsSpent. A balance of 300 with b = 120
                // leaves 180 and raises CoinsSpent by 120. Only the spent total goes to a
                // leaderboard.
                CoinsSpent += b;
                TotalCoins -= b;
                PlayerPrefs.SetInt("TotalCoins", TotalCoins);
                PlayerPrefs.SetInt("CoinsSpent", CoinsSpent);
                Debug.Log(b);
                Social.ReportScore(PlayerPrefs.GetInt("CoinsSpent"), "LEADERBOARD_TOTAL_COINS_SPENT_ID", success => { });
                break;
        }
    }

    /// <summary>
    /// 1 raises DoubleJumpDone and 2 raises PowerUpCollected; other values do nothing. As in
    /// UpdateLeaderBoard, each case saves the new count before reporting.
    /// </summary>
    public static void OtherAchivements(int a)
    {
        switch (a)
        {
            case 1:
                DoubleJumpDone++;
                PlayerPrefs.SetInt("DoubleJumpDone",DoubleJumpDone);
                // At 600 double jumps, the 100 and 500 reports are both sent on every call, but
                // the 2500 report is not.
                if (DoubleJumpDone >= 100)
                {
                    Social.ReportProgress("ACHIEVEMENT_DOUBLE_JUMP_100_ID", 100, success => { });
                }

                if (DoubleJumpDone >= 500)
                {
                    Social.ReportProgress("ACHIEVEMENT_DOUBLE_JUMP_500_ID", 100, success => { });
                }

                if (DoubleJumpDone >= 2500)
                {
                    Social.ReportProgress("ACHIEVEMENT_DOUBLE_JUMP_2500_ID", 100, success => { });
                }

                break;
            case 2:
                PowerUpCollected++;
                PlayerPrefs.SetInt("PowerUpCollected", PowerUpCollected);
                // Sent with no threshold, so the first pickup completes it and every later pickup
                // re-reports it.
                Social.ReportProgress("ACHIEVEMENT_POWERUP_1_ID", 100, success => { });

                if (PowerUpCollected >= 10)
                {
                    Social.ReportProgress("ACHIEVEMENT_POWERUP_10_ID", 100, success => { });
                }

                if (PowerUpCollected >= 50)
                {
                    Social.ReportProgress("ACHIEVEMENT_POWERUP_50_ID", 100, success => { });
                }

                if (PowerUpCollected >=100)
                {
                    Social.ReportProgress("ACHIEVEMENT_POWERUP_100_ID", 100, success => { });
                }
                break;
        }
    }

    /// <summary>
    /// Stores 1 under a per-pet key, then calls PetManeger.SwitchPet. Case 1 passes 2 and case 2
    /// passes 3, so the argument taken here and the index passed on are offset by one. Other values
    /// do nothing.
    /// </summary>
    public static void BuyPet(int a)
    {
        switch (a)
        {
            case 1:
                PlayerPrefs.SetInt("BTigerBuy", 1);
                PetManeger.SwitchPet(2);
                break;
            case 2:
                PlayerPrefs.SetInt("WolfBuy", 1);
                PetManeger.SwitchPet(3);
                break;
        }
    }

    // ReSharper disable once IdentifierTypo
    public static void PowerupManeger(int a)
    {
        // Each call raises one duration by one and saves it: 1 for Duration2x, 2 for
        // MagnetDuration, 3 for ShieldDuration. Nothing here caps the value, so repeated calls
        // keep adding.
        switch (a)
        {
            case 1:
                Duration2x++;
                PlayerPrefs.SetInt("Duration2x",Duration2x);
                break;
            case 2:
                MagnetDuration++;
                PlayerPrefs.SetInt("MagnetDuration",MagnetDuration);
                break;
            case 3:
                ShieldDuration++;
                PlayerPrefs.SetInt("ShieldDuration",ShieldDuration);
                break;
     }
    }
}
