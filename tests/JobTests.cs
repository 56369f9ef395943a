/*
 * Drives the game through scripted commands and checks the scene, runner, UI, saved prefs and SDK
 * recorders that result. Each test passes Do a sequence of inputs: taps, swipes, contacts ("meet
 * X" and "leave X"), clicks, keys, and simulated seconds or frames. It then reads state back
 * through Find, Active, Runner, static managers such as DataManeger and Statemachine, and
 * PlayerPrefs. Do also returns a text report, so some asserts match substrings of it instead of
 * object state. Several expected values assume 60 frames per simulated second; for example, 10f /
 * 60f is one frame of running at 10 units per second.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// One short test for each job in ../shared/PLAN.md, driven through the host's commands.
public class JobTests : GameTest
{
    [Fact]
    public void Job01_StartingARunCountsItAndTheFirstRunWaitsBehindTheTutorialUntilATouch()
    {
        // These checks run before any Do, so booting alone loads the run scene, counts the play,
        // logs the InGame screen and sets the run music.
        Assert.Equal(Scenes.Run, Game.Scene);
        Assert.Contains(Social.Reports, r => r.id == "LEADERBOARD_TOTAL_TIMES_PLAYED_ID" && r.value == 1);
        Assert.Contains("screen InGame", Sdk<GoogleAnalyticsV3>().Sent);
        Assert.Equal("music2", Sdk<SoundManeger>().MainSource.clip.name);
        Do("seconds 2");
        Assert.True(Active("TutorialPopUp"));
        Assert.Equal(Statemachine.GameState.Paused, Statemachine.selectedState);
        // A pause sets a time scale of 0.0001 rather than zero, so this exact value is how every
        // test recognises paused time.
        Assert.Equal(0.0001f, Time.timeScale);
        Do("tap");
        Assert.False(Active("TutorialPopUp"));
        Assert.Equal(Statemachine.GameState.Playing, Statemachine.selectedState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job02_TheRunnerRunsAtSpeedWithTheCameraAndBackgroundsFollowing()
    {
        // The first tap dismisses the tutorial shown in Job01, leaving the runner playing; most
        // tests start this way.
        Do("tap");
        float x = Runner.transform.position.x;
        Do("seconds 1");
        // The runner covers 10 units in one second, checked to one decimal place, and the score
        // grows about 1 per second.
        Assert.Equal(x + 10f, Runner.transform.position.x, 1);
        Assert.Equal(1f, Mathf.Round(Runner.ScoreCount));
        Assert.Equal("Run-3", Runner.anim.state);
        // The camera leads the runner by 3.5 to 6 units and holds y at 2.
        Assert.InRange(Find("Main Camera").transform.position.x - Runner.transform.position.x, 3.5f, 6f);
        Assert.Equal(2f, Find("Main Camera").transform.position.y, 2);
        Transform tile = Find("Tile1").transform;
        // Tile1 starts near -3 in local x and lies between 30 and 41 after 13 more seconds, so the
        // tile is repositioned as the run continues.
        Assert.InRange(tile.localPosition.x, -3.2f, -2.9f);
        Do("seconds 13");
        Assert.InRange(tile.localPosition.x, 30f, 41f);
    }

    [Fact]
    public void Job03_SwipesUpJumpAndDoubleJumpAgainAndAgain()
    {
        // The first swipe gives an upward velocity of 20. A second swipe in the air double jumps
        // and counts toward DataManeger.DoubleJumpDone.
        Do("tap", "swipe up");
        Assert.True(Runner.Jumped);
        Assert.Equal("Jump_2", Runner.anim.state);
        Assert.Equal(20f, Runner.Rb.velocity.y);
        Do("swipe up");
        Assert.True(Runner.DoubleJumped);
        Assert.Equal("Double_Jump", Runner.anim.state);
        Assert.Equal(1, DataManeger.DoubleJumpDone);
        // Landing clears Jumped, so after leaving the ground another jump and double jump are
        // possible and the counter reaches 2.
        Do("meet Ground");
        Assert.False(Runner.Jumped);
        Assert.Equal("Run-3", Runner.anim.state);
        Do("leave Ground", "swipe up", "swipe up");
        Assert.True(Runner.DoubleJumped);
        Assert.Equal(2, DataManeger.DoubleJumpDone);
    }

    [Fact]
    public void Job04_ASwipeDownSlidesUntilTheClipEnds()
    {
        Do("tap", "swipe down");
        Assert.True(Runner.Slidding);
        // Either slide clip may be chosen. The normal collider is swapped for the slide collider,
        // and both swap back once the clip ends within a second.
        Assert.Contains(Runner.anim.state, new[] { "Slide_2(Side-pass)", "Slide_3(flat)" });
        Assert.False(Active("NormalCollider"));
        Assert.True(Active("SlideCollider"));
        Do("seconds 1");
        Assert.False(Runner.Slidding);
        Assert.True(Active("NormalCollider"));
        Assert.False(Active("SlideCollider"));
    }

    [Fact]
    public void Job05_CoinsCountAndTheMagnetPullsThem()
    {
        Do("tap");
        GameObject coin = Find("Coin");
        // The sfx4 sound is found in Do's report. One coin adds 10 coins, about 10 score and a 0.5
        // bar fill, so 20 coins fill the bar.
        Assert.Contains("sfx4", Do("meet Coin"));
        Assert.Equal(10, Runner.CoinsCount);
        Assert.InRange(Runner.ScoreCount, 10f, 10.1f);
        Assert.Equal(" 10", Runner.CoinsText.text);
        Assert.Equal(0.5f, Runner.PowerBar.fillAmount);
        // The collected coin object survives 20 frames and is gone by frame 26.
        Do("frames 20");
        Assert.True(coin != null);
        Do("frames 6");
        Assert.True(coin == null);

        // With 2x active, one coin is worth 20, so 10 + 20 = 30.
        Do("meet 2x", "meet Coin");
        Assert.Equal(30, Runner.CoinsCount);

        Do("meet Magnet");
        // The gap is measured to the runner's third child. After 5 frames the coin's magnet flag
        // is set and the gap has shrunk.
        Transform pulled = Find("Coin").transform, target = Runner.transform.GetChild(2);
        float gap = (pulled.position - target.position).magnitude;
        Do("meet Coin with PowerUps", "frames 5");
        Assert.True(pulled.GetComponent<Coin>().magnetAcitve);
        Assert.True((pulled.position - target.position).magnitude < gap);
    }

    [Fact]
    public void Job06_PickupsStartTimedPowersAndHealthHeals()
    {
        // A green enemy met on the ground costs 1 of 3 health. The Health pickup restores 3, a bar
        // fill of 3/3 = 1.
        Do("tap", "meet GreenEnemy");
        Assert.Equal(2f, Runner.Health);
        Do("meet Health");
        Assert.Equal(3f, Runner.Health);
        Assert.Equal(1f, Runner.HealthBar.fillAmount);
        Do("meet Shield");
        PowerUps powers = Runner.GetComponentInChildren<PowerUps>();
        Assert.True(powers.Shield);
        Assert.True(Active("ShieldIcon"));
        Assert.True(Active("ShieldEffect"));
        // The second shield at t = 2 restarts its 4-second timer (ShieldDuration is 4, see Job13).
        // It is still on at 2 + 3.9 = 5.9 and off at 6.1. The health pickup and two shields make 3
        // pickups collected.
        Do("seconds 2", "meet Shield", "seconds 3.9");
        Assert.True(powers.Shield);
        Do("seconds 0.2");
        Assert.False(powers.Shield);
        Assert.False(Active("ShieldIcon"));
        Assert.Equal(3, DataManeger.PowerUpCollected);
    }

    [Fact]
    public void Job07_AFullBarGivesThePetThenTheBonusFlight()
    {
        // Two coins (20) fill the bar and trigger the pet catch clip, and the next threshold
        // becomes 70.
        Do("tap", "meet Coin", "seconds 0.5", "meet Coin");
        Assert.True(Runner.DepleteCoinBar);
        Assert.Equal("Tiger_Catch", Runner.anim.state);
        Assert.Equal(70f, Runner.PowerThreshold);
        // 2.5 s later the pet phase is over, and meeting a green enemy leaves health at 3.
        Do("seconds 2.5", "meet GreenEnemy");
        Assert.False(Runner.DepleteCoinBar);
        Assert.Equal(3f, Runner.Health);
        // Seven more coins add 70 and meet the threshold, so flight starts at (2, 45) and the
        // threshold becomes 120. Nine coins give 90; one magnet coin makes 100.
        for (int i = 0; i < 7; i++) Do("seconds 0.5", "meet Coin");
        Assert.True(Runner.Flying);
        Assert.Equal(120f, Runner.PowerThreshold);
        Assert.Equal(new Vector2(2, 45), (Vector2)Runner.transform.position);
        Do("meet Magnet", "meet Coin with PowerUps", "frames 1");
        Assert.Equal(100, Runner.CoinsCount);
        Do("tap");
        // A tap during flight sets an upward velocity of 13.
        Assert.Equal(13f, Runner.Rb.velocity.y);
        Vector3 back = Runner.BonusLevelEndPos;
        Do("seconds 1", "meet BonusLevelEnd", "frames 1");
        Assert.False(Runner.Flying);
        Assert.True(Runner.BonusLevelFlyingClone == null);
        // Meeting BonusLevelEnd destroys the flight clone. The runner returns to BonusLevelEndPos
        // plus one frame of running, 10 / 60.
        Assert.Equal(back.x + 10f / 60f, Runner.transform.position.x, 2);
    }

    [Fact]
    public void Job08_EnemiesDieUnderJumpsAndOtherwiseCostHealth()
    {
        Do("tap");
        Transform walker = Find("PurpleEnemy").transform;
        float x = walker.position.x;
        Do("meet EnemyTrigger", "seconds 1");
        // The trigger starts the purple enemy walking left at 2 units per second.
        Assert.Equal(x - 2f, walker.position.x, 1);

        GameObject green = Find("GreenEnemy");
        // Contact during a jump destroys the enemy, counts the kill, reports it to the leaderboard
        // and spawns a particle. The score lands between 20 and 22.
        Do("swipe up", "meet GreenEnemy", "frames 1");
        Assert.True(green == null);
        Assert.Equal(1, Runner.EnemiesKilled);
        Assert.InRange(Runner.ScoreCount, 20f, 22f);
        Assert.Contains(Social.Reports, r => r.id == "LEADERBOARD_TOTAL_ENEMIES_KILLED_ID" && r.value == 1);
        Assert.True(Active("GreenEnemyParticle(Clone)"));

        // Contact on the ground costs health. Right after a hit, the next contact is reported as
        // no touch; 2.5 s later a hit lands again, and the third hit leaves 0 health and plays
        // Die.
        Assert.Contains("health 2/3", Do("meet Ground", "leave Ground", "meet PurpleEnemy"));
        Assert.StartsWith("Player and GreenEnemy do not touch", Do("leave PurpleEnemy", "meet GreenEnemy"));
        Assert.Contains("health 1/3", Do("seconds 2.5", "meet GreenEnemy"));
        Do("leave GreenEnemy", "seconds 2.5", "meet PurpleEnemy");
        Assert.Equal(0f, Runner.Health);
        Assert.False(Runner.Alive);
        Assert.Equal("Die", Runner.anim.state);
    }

    [Fact]
    public void Job09_ObstaclesBreakOrStopTheRunner()
    {
        GameObject wall = Find("LeftCollider");
        // Hitting LeftCollider stops the runner and freezes the camera. Over 30 frames the runner
        // is pushed back about 4 units, checked to whole units.
        Do("tap", "seconds 2.5", "meet LeftCollider");
        Assert.True(Runner.Stopped);
        Assert.True(CameraMovement.instance.CamFreeze);
        Assert.True(Active("WallDetector"));
        float x = Runner.transform.position.x;
        Do("frames 30");
        Assert.Equal(x - 4f, Runner.transform.position.x, 0);
        // After a jump, the wall is destroyed within 4 s and the runner moves again.
        Do("swipe up", "seconds 4");
        Assert.True(wall == null);
        Assert.False(Runner.Stopped);

        GameObject barrel = Find("Barrel");
        float score = Runner.ScoreCount;
        // Sliding into a barrel breaks it for 15 score. A pot only plays Hit, a crate trigger
        // stops the runner with Wall_Dash, and a spring launches at 25.
        Do("meet Ground", "leave Ground", "swipe down", "meet BarrelBody", "frames 1");
        Assert.True(barrel == null);
        Assert.InRange(Runner.ScoreCount - score, 15f, 15.1f);
        Assert.True(Active("BarrelParticle(Clone)"));
        Do("seconds 1", "meet PotBody");
        Assert.Equal("Hit", Find("PotBody").GetComponent<Animator>().state);
        Do("meet CrateTrigger");
        Assert.True(Runner.Stopped);
        Assert.Equal("Wall_Dash", Runner.anim.state);
        Do("leave CrateTrigger", "seconds 1", "meet Spring");
        Assert.Equal(25f, Runner.Rb.velocity.y);

        Transform lift = Find("MovingPlatform").transform;
        float liftX = lift.position.x;
        // Landing parents the runner to the platform, which moves 3 units in the first second. By
        // 2.1 s the runner is unparented and the platform is Dynamic.
        Do("meet MovingPlatform", "seconds 1");
        Assert.Equal(lift, Runner.transform.parent);
        Assert.Equal(liftX + 3f, lift.position.x, 1);
        Do("seconds 1.1");
        Assert.Null(Runner.transform.parent);
        Assert.Equal(RigidbodyType2D.Dynamic, lift.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void Job10_TheGeneratorPlacesPlatformsAndTheDestroyerRemovesThem()
    {
        // The report lists platforms with their x positions. A clone at 127 appears within 4 s.
        Assert.Contains("level: Platform1 at 0, Platform2 at 60 |", Do("tap"));
        Assert.Contains("level: Platform1 at 0, Platform2 at 60, Platform(Clone) at 127", Do("seconds 4"));
        // Contact with PlatformDestroyer removes Platform1 between 0.4 and 0.6 s.
        Assert.Contains("level: Platform1 at 0,", Do("meet Ground with PlatformDestroyer", "seconds 0.4"));
        Assert.Contains("level: Platform2 at 60, Platform(Clone) at 127", Do("seconds 0.2"));
    }

    [Fact]
    public void Job11_DeathOffersARevive_GameOverBanksTheRun()
    {
        // The revive popup appears 2.1 s after DieCollider. Its offer shows banked coins (0, since
        // this run's coin is not banked yet) and a price of 10.
        Do("tap", "meet Coin", "seconds 1", "meet DieCollider", "seconds 2.1");
        Transform offer = Find("RevivePopUp").transform.GetChild(1);
        Assert.Equal("0", offer.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("10", offer.GetChild(2).GetChild(0).GetComponent<Text>().text);
        // Reviving without enough coins opens BuyCoinsPopup, and handlePopup 1 then 3 leaves the
        // shop closed.
        Do("click Revive");
        Assert.True(Active("BuyCoinsPopup"));
        Do("click handlePopup 1", "click handlePopup 3");
        Assert.False(Active("Shop"));
        int ads = InterstitialAd.Shown;
        // Six seconds later the game over screen shows one more interstitial, the run's 10 coins
        // banked and a new high score saved.
        Do("seconds 6");
        Assert.Equal(ads + 1, InterstitialAd.Shown);
        Transform results = Find("GameOverPopUp").transform.GetChild(0);
        Assert.Equal("10", results.GetChild(1).GetComponent<Text>().text);
        Assert.True(Active("NewHighScore"));
        Assert.Equal(results.GetChild(0).GetComponent<Text>().text, PlayerPrefs.GetInt("HighScore").ToString());
        Assert.Equal(10, DataManeger.TotalCoins);

        // In the second run the revive costs the 10 banked coins and its price doubles to 20.
        // Pausing twice brings the camera music back, and DieCollider's sibling is disabled.
        Do("click PlayAgain", "seconds 1", "meet DieCollider", "seconds 2.1", "click Revive", "click Pause", "click Pause");
        Assert.True(Find("Main Camera").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, DataManeger.TotalCoins);
        Assert.Equal(20, Runner.ReviveAmount);
        Assert.False(Find("DieCollider").transform.parent.GetChild(1).gameObject.activeSelf);
        // After a revive, landing starts the countdown; 3.1 s later the runner is alive, at full
        // health and playing.
        Do("seconds 1", "tap", "meet Ground");
        Assert.True(Active("CountDown"));
        Do("seconds 3.1");
        Assert.True(Runner.Alive);
        Assert.Equal(3f, Runner.Health);
        Assert.Equal(Statemachine.GameState.Playing, Statemachine.selectedState);
    }

    [Fact]
    public void Job12_PauseStopsTimeAndResumesAfterTheCountdown()
    {
        Do("tap", "click Pause");
        Assert.True(Active("PausePopUp"));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.False(Find("Main Camera").GetComponent<AudioSource>().isPlaying);
        Do("click Pause", "seconds 1.5");
        // At 1.5 s the countdown shows its second sprite, and by 3.1 s it is over.
        Assert.Equal(CameraMovement.instance.CountdownImage[1], Find("Number").GetComponent<Image>().sprite);
        Do("seconds 1.6");
        Assert.False(Active("CountDown"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Statemachine.GameState.Playing, Statemachine.selectedState);
        // Both the back key and going to the background open the pause popup.
        Do("back");
        Assert.True(Active("PausePopUp"));
        Do("click Pause", "seconds 2.5");
        Engine.Step(1.6f);
        Assert.False(Active("CountDown"));
        Do("background");
        Assert.True(Active("PausePopUp"));
        Do("click PlayAgain");
        Assert.False(Active("PausePopUp"));
        // PlayAgain from the pause popup closes it and starts a new run, so TimesPlayed becomes 2.
        Assert.Equal(2, DataManeger.TimesPlayed);
        Do("click Home");
        Assert.Equal(Scenes.Home, Game.Scene);
    }

    [Fact]
    public void Job13_StatsAreKeptAcrossLaunchesAndReportedAtThresholds()
    {
        // The shield duration defaults to 4. After a reboot DoubleJumpDone 1 survives, and 49 + 1
        // = 50 plays unlocks the 50-play achievement but not the 100-play one.
        Do("tap", "swipe up", "swipe up");
        Assert.Equal(4, DataManeger.ShieldDuration);
        PlayerPrefs.SetInt("TimesPlayed", 49);
        Game.Boot(Prefs);
        Assert.Equal(50, DataManeger.TimesPlayed);
        Assert.Equal(1, DataManeger.DoubleJumpDone);
        Assert.Contains(Social.Reports, r => r.id == "ACHIEVEMENT_OVER_50_PLAYS_ID");
        Assert.DoesNotContain(Social.Reports, r => r.id == "ACHIEVEMENT_OVER_100_PLAYS_ID");
    }

    [Fact]
    public void Job14_ShopCallsBuyAndSwitchPetsRaiseDurationsAndSpend()
    {
        // Buying pet 1 sets BTigerBuy and selects pet 2, so the shop index and SelectedPet differ
        // by one. Upgrade 2 raises the magnet duration to 5.
        Do("click BuyPet 1");
        Assert.Equal(1, PlayerPrefs.GetInt("BTigerBuy"));
        Assert.Equal(2, PetManeger.SelectedPet);
        Do("click SwitchPet 3", "click Upgrade 2", "click Spend 5");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedPet"));
        Assert.Equal(5, DataManeger.MagnetDuration);
        Assert.Equal(-5, DataManeger.TotalCoins);
        Do("click SwitchPet 2", "click PlayAgain");
        // Pet 2 uses the BlackTiger icon and its own catch clip.
        Assert.Equal("BlackTigerIcon", Runner.PowerupIcon.sprite.name);
        Do("tap", "meet Coin", "seconds 0.5", "meet Coin");
        Assert.Equal("B-TigerCatch", Runner.anim.state);
    }

    [Fact]
    public void Job15_TheStandInStoreDeclinesAndAnApprovedPurchaseCredits()
    {
        // Store failures are written to the error stream, so it is captured here to check the
        // messages.
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        Do("click BuyCoins 0", "click Restore");
        Assert.Equal(0, DataManeger.TotalCoins);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'coins_5000'", log.ToString());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
        // Approve completes a purchase and updates both the coin text and the revive offer. In
        // scene 1, 5000 + 15000 shows as 20000 through StarUp.
        UnityPurchasing.Store.Approve("coins_5000");
        Assert.Equal(5000, DataManeger.TotalCoins);
        Assert.Equal("5000", Runner.CoinsText.text);
        Assert.Equal("5000", Runner.RevivePopUp.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text);
        Do("load 1");
        UnityPurchasing.Store.Approve("coins_15000");
        Assert.Equal("20000", Find("Main Camera").GetComponent<StarUp>().CoinText.text);

        // After the non-consumable is approved and the game reboots, game over shows no
        // interstitial, and back moves from revive to game over.
        UnityPurchasing.Store.Approve(IAPPurchaser.kProductIDNonConsumable);
        Game.Boot(Prefs);
        int ads = InterstitialAd.Shown;
        Do("tap", "meet DieCollider", "seconds 2.1", "back");
        Assert.True(Active("GameOverPopUp"));
        Assert.Equal(ads, InterstitialAd.Shown);
    }

    [Fact]
    public void Job16_AnalyticsSessionScreensAndSplash()
    {
        GoogleAnalyticsV3 analytics = Sdk<GoogleAnalyticsV3>();
        // The session starts first, the Splash screen is sent between 9.9 and 10.1 s, and quit
        // sends the session stop last.
        Assert.Equal("session start", analytics.Sent[0]);
        Do("tap", "seconds 9.9");
        Assert.DoesNotContain("screen Splash", analytics.Sent);
        Do("seconds 0.2");
        Assert.Contains("screen Splash", analytics.Sent);
        Do("quit");
        Assert.Equal("session stop", analytics.Sent.Last());
    }

    [Fact]
    public void Job17_SoundManegerPlaysTheEffectsAndTracksAskedFor()
    {
        // The report lists the sounds played: sfx1 for a jump and sfx3 for a slide. After death
        // the main music switches to music1.
        Assert.EndsWith("sounds: sfx1", Do("tap", "swipe up"));
        Assert.EndsWith("sounds: sfx3", Do("meet Ground", "leave Ground", "swipe down"));
        Do("seconds 1", "meet DieCollider", "seconds 2.1");
        Assert.Equal("music1", Sdk<SoundManeger>().MainSource.clip.name);
        Assert.True(Sdk<SoundManeger>().MainSource.isPlaying);
    }

    [Fact]
    public void Job18_TheTankDemoDrivesFiresAndTrails()
    {
        // After 30 frames the tank is at z 1.3 with a track offset of 0.26, which is 0.2 × z. The
        // later 0.29 at z 1.45 keeps the same ratio.
        Game.Boot(Prefs, Scenes.TankDemo);
        Do("frames 30");
        Transform tank = Find("Tank").transform;
        Assert.Equal(1.3f, tank.position.z, 3);
        Assert.Equal(0.26f, Find("Tank").GetComponent<TankAlwaysForward>().TrailMaterial.mainTextureOffset.x, 3);
        TrailRenderer_Base exhaust = Find("Exhaust").GetComponent<TrailRenderer_Base>();
        SmokeTrailPoint smoke = (SmokeTrailPoint)exhaust.Points[0];
        // The first smoke point has risen from y 1 at 0.5 per second, over 31 steps of 1/60 s.
        Assert.Equal(1f + 0.5f * 31f / 60f, smoke.Position.y, 3);
        // Key a moves the tank and its smoke to x 2, and key d returns it to 0.
        Do("key a");
        Assert.Equal(2f, tank.position.x);
        Assert.Equal(2f, smoke.Position.x);
        Do("key d");
        Assert.Equal(0f, tank.position.x);
        Assert.Contains("tank (0, 0, 1.45) | track offset 0.29 | shell at (0, 1, 1.45)", Do("key space"));
        GameObject shell = Find("Shell(Clone)");
        // A second shot fired at once spawns nothing, but one fired 0.5 s later does. The first
        // shell reaches z 11 to 13 and is destroyed within 1.5 s more.
        Do("key space");
        Assert.Single(GameObject.FindAll(g => g.name == "Shell(Clone)"));
        Do("seconds 0.5", "key space");
        Assert.Equal(2, GameObject.FindAll(g => g.name == "Shell(Clone)").Count);
        Assert.InRange(shell.transform.position.z, 11f, 13f);
        Do("seconds 1.5");
        Assert.True(shell == null);
        // Unmapped keys get an "unknown command" reply.
        Assert.StartsWith("unknown command", Do("key x"));
    }
}
