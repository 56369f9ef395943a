/*
 * Each class boots the game through GameTest, drives it with host commands such as tap, meet,
 * seconds and click, then asserts on runner fields, saved prefs, active objects and the scores and
 * achievements recorded in Social.Reports. The scenarios push each rule to its edge: repeated
 * input, a contact from the wrong side, a price that outgrows the balance, a duration below its
 * floor, a stored zero.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on, grouped by part.
public class RunnerRuleTests : GameTest
{
    [Fact]
    public void OneTouchSwipesOnceUntilTheFingerIsLifted()
    {
        // The test expects one touch that moves 200 units up over two frames to give a single
        // jump, not a jump and a double jump.
        Do("tap");
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved })
        {
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(0, phase == TouchPhase.Began ? 0 : 200) } };
            Game.Frames(1);
        }
        Assert.True(Runner.Jumped);
        Assert.False(Runner.DoubleJumped);
        // The double jump is only expected once an Ended phase has passed a frame and a new swipe
        // comes.
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
        Do("frames 1", "swipe up");
        Assert.True(Runner.DoubleJumped);
    }

    [Fact]
    public void OnlyALandingFromAboveEndsTheJump_SlopesSpeedTheRunnerUp()
    {
        Do("tap", "swipe up");
        Transform ground = Find("Ground").transform;
        // Ground is moved 2 units above the runner, so this contact comes from below and the jump
        // must go on.
        ground.position = new Vector3(ground.position.x, Runner.transform.position.y + 2f, 0);
        Do("meet Ground");
        Assert.True(Runner.Jumped);
        Do("leave Ground", "meet SlopeGround");
        Assert.False(Runner.Jumped);
        Assert.True(Runner.OnSlop);
        float x = Runner.transform.position.x;
        Do("seconds 1");
        // Precision 1 compares to one decimal place; 13.5 units in one second is the sped-up run
        // on a slope.
        Assert.Equal(x + 13.5f, Runner.transform.position.x, 1);
        Do("leave SlopeGround");
        Assert.False(Runner.OnSlop);
    }

    [Fact]
    public void ThePowerBarAlternatesPetAndFlightAndTheThresholdStopsAtItsLimit()
    {
        Do("tap");
        PlayerMovement runner = Runner;
        // The test expects 10 coins to fill half the bar.
        runner.CoinsCollected = 10;
        runner.PowerManeger();
        Assert.Equal(0.5f, runner.PowerBar.fillAmount);
        runner.PowerThreshold = 300;
        runner.CoinsCollected = 300;
        runner.PowerManeger();
        Assert.True(runner.DepleteCoinBar);
        // A threshold already at 300 is expected to stay at 300 when the bar fills.
        Assert.Equal(300f, runner.PowerThreshold);
        runner.PowerManeger();
        Assert.Equal(1, runner.CoinFillTimes);
        Do("seconds 2.5", "meet GreenEnemy");
        runner.CoinsCollected = 300;
        runner.PowerManeger();
        Assert.True(runner.Flying);
        Assert.Equal("BonusLevelFlying(Clone)", runner.BonusLevelFlyingClone.name);
        // Ending the bonus level and letting a frame pass lets the next full bar choose the pet
        // again instead of flight.
        Do("meet BonusLevelEnd", "frames 1");
        runner.CoinsCollected = 300;
        runner.PowerManeger();
        Assert.True(runner.DepleteCoinBar);
        Assert.False(runner.Flying);
        Assert.Equal(1, runner.PowerNumber);
    }

    [Fact]
    public void ReviveSpendsADoublingPriceOnlyWhenTheBalanceCoversIt()
    {
        // This stores 25 coins, and the first revive takes 10: 25 - 10 = 15.
        DataManeger.UpdateLeaderBoard(3, 25);
        Do("tap", "meet DieCollider", "seconds 2.1", "click Revive");
        Assert.Equal(15, DataManeger.TotalCoins);
        Assert.Equal(10, DataManeger.CoinsSpent);
        Do("seconds 1", "tap", "meet Ground", "seconds 3.1", "leave DieCollider", "seconds 1.5", "meet DieCollider", "seconds 2.1");
        // The second price is double the first, 20, which is more than the 15 left, so the
        // buy-coins popup opens and nothing is spent.
        Assert.Equal("20", Runner.RevivePopUp.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text);
        Do("click Revive");
        Assert.True(Active("BuyCoinsPopup"));
        Assert.False(Runner.Revived);
        Assert.Equal(15, DataManeger.TotalCoins);
    }

    [Fact]
    public void PowerUpsLastTheirLevelButAtLeastFourSecondsAndHealthStopsAtTheTotal()
    {
        // Shield is set to 2 but is expected to last the 4-second floor and be gone by 4.1 s;
        // magnet, at 7, outlasts 4.1 s and is gone by 7.1 s.
        DataManeger.ShieldDuration = 2;
        DataManeger.MagnetDuration = 7;
        Do("tap", "meet Shield", "meet Magnet", "meet Health");
        Assert.Equal(3f, Runner.Health);
        PowerUps powers = Runner.GetComponentInChildren<PowerUps>();
        Do("seconds 4.1");
        Assert.False(powers.Shield);
        Assert.True(powers.Magnet);
        Do("seconds 3");
        Assert.False(powers.Magnet);
    }
}

public class GameManegerRuleTests : GameTest
{
    public GameManegerRuleTests()
    {
        // The base constructor has already booted, so the high score is saved and the game booted
        // again to read it; a run ending below 1000 then leaves it unchanged.
        PlayerPrefs.SetInt("HighScore", 1000);
        Game.Boot(Prefs);
    }

    [Fact]
    public void BackClosesTheShopThenTheCoinPopupThenEndsTheRunThenGoesHome()
    {
        Do("meet DieCollider", "seconds 2.1", "click Revive", "click handlePopup 1", "back");
        Assert.False(Active("Shop"));
        Assert.True(Active("RevivePopUp"));
        Do("click Revive", "back");
        Assert.False(Active("BuyCoinsPopup"));
        Assert.True(Active("RevivePopUp"));
        Do("back");
        Assert.False(Active("RevivePopUp"));
        Assert.True(Active("GameOverPopUp"));
        Assert.False(Active("NewHighScore"));
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        Do("back");
        Assert.Equal(Scenes.Home, Game.Scene);
    }

    [Fact]
    public void BackIsIgnoredDuringTheCountdown_LeavingTheAppRestartsIt()
    {
        // The second Pause resumes and starts the countdown, during which back does nothing.
        Do("click Pause", "click Pause", "back");
        Assert.False(Active("PausePopUp"));
        Assert.True(Active("CountDown"));
        Do("seconds 1.5");
        Image number = Find("Number").GetComponent<Image>();
        Assert.Equal(CameraMovement.instance.CountdownImage[1], number.sprite);
        // Leaving the app is expected to reopen the pause popup and put the countdown back on its
        // first image.
        Do("background");
        Assert.True(Active("PausePopUp"));
        Assert.False(Active("CountDown"));
        Assert.Equal(CameraMovement.instance.CountdownImage[0], number.sprite);
        Do("click Pause", "seconds 2.5");
        Assert.Equal(CameraMovement.instance.CountdownImage[2], number.sprite);
    }
}

public class DataManegerRuleTests : GameTest
{
    [Fact]
    public void DurationsDefaultToFourAndAStoredZeroIsRewritten()
    {
        Assert.Equal(4, PlayerPrefs.GetInt("Duration2x"));
        PlayerPrefs.SetInt("ShieldDuration", 0);
        // The test expects this upgrade to raise Duration2x from 4 to 5.
        DataManeger.PowerupManeger(1);
        Game.Boot(Prefs);
        Assert.Equal(4, DataManeger.ShieldDuration);
        Assert.Equal(5, DataManeger.Duration2x);
    }

    [Fact]
    public void CoinAchievementsAreSentForEachThresholdReached()
    {
        // 600 coins reach the 100 and 500 thresholds but not 1K.
        DataManeger.UpdateLeaderBoard(3, 600);
        string[] sent = Social.Reports.Select(r => r.id).ToArray();
        Assert.Contains("ACHIEVEMENT_OVER_100_COINS_ID", sent);
        Assert.Contains("ACHIEVEMENT_OVER_500_COINS_ID", sent);
        Assert.DoesNotContain("ACHIEVEMENT_OVER_1K_COINS_ID", sent);
        Assert.Contains(Social.Reports, r => r.id == "LEADERBOARD_TOTAL_COINS_COLLECTED_ID" && r.value == 600);
        // The test expects type 4 to take 100 from the balance (600 - 100 = 500) while the
        // collected total stays 600.
        DataManeger.UpdateLeaderBoard(4, 100);
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(600, PlayerPrefs.GetInt("TotalCoinsCollected"));
    }
}
