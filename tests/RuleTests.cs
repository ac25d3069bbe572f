/*
 * Checks single game rules through scripted runs. A test loads a scene, a level, the level
 * selection or the garage through the GameTest helpers, with stored preferences seeded first. It
 * then drives the game with text commands such as wait, call, touch and part. Finally it asserts
 * on preferences, visible objects, texts, the current scene and the log. Some tests set static
 * fields such as level_handelling.IsComplete or mainUI.inter before loading, so the scene reads
 * them on start. Timing tests bracket a deadline by waiting just under it and then past it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the plays in JobTests rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LaterMenuStartRestoresTheSavedSound()
    {
        Load(1);
        Do("wait 0.1", "call mainUI.sound_on");
        // Loading scene 1 a second time, after sound_on stored Sound as 0, is what makes this a
        // later start; the music volume and soundOff must follow that stored value.
        Load(1);
        Do("wait 0.1");
        Assert.Equal(0, Pref("Sound"));
        Assert.Equal(0, Obj("bg_music").GetComponent<AudioSource>().volume);
        Assert.True(Shown("soundOff"));
    }

    [Theory]
    [InlineData(1, 0, "right")]
    [InlineData(12, 2, "left")]
    public void LevelSelectionAtTheEndsTurnsOneArrowOff(int highest, int page, string arrowOff)
    {
        LevelSelection(("HighestLevelA1", highest));
        Assert.True(Script<level_selection>().pages[page].activeInHierarchy);
        // SelectLevel is expected to be capped at 10: highest 1 gives 1, highest 12 gives 10.
        Assert.Equal(System.Math.Min(highest, 10), Pref("SelectLevel"));
        Assert.False(Obj(arrowOff).GetComponent<Button>().interactable);
    }

    [Fact]
    public void ResultUnlocksOnlyPastTheHighestLevel()
    {
        // IsComplete is static and set before Load, so the result scene treats the level as won.
        level_handelling.IsComplete = true;
        Load(3, ("SelectLevel", 1), ("HighestLevelA1", 3));
        Do("wait 0.1");
        // SelectLevel 1 is below HighestLevelA1 3, so the highest level must stay at 3 rather than
        // grow.
        Assert.Equal(3, Pref("HighestLevelA1"));
    }

    [Fact]
    public void AFailPaysNothingAndUnlocksNothing()
    {
        // These seeded values are expected to give the fail screen, so the 40 of TotalTime must
        // not be paid out: TotalCash stays at 50, and Sound 1 keeps the background volume at 1.
        Load(3, ("SelectLevel", 2), ("HighestLevelA1", 2), ("TotalTime", 40), ("TotalCoins", 50), ("Sound", 1));
        Do("wait 0.1");
        Assert.True(Shown("levelFail"));
        Assert.False(Shown("levelComplete"));
        Assert.Equal(2, Pref("HighestLevelA1"));
        Assert.Equal("50", Text("TotalCash"));
        Assert.Equal(1, Obj("Bg").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void GaragePricesAndTheShortOfCoinsPath()
    {
        Garage(("TotalCoins", 2999));
        // Each press_left is expected to step to the next price, 1000 up to 10000; after the
        // fourth step the left button is no longer interactable.
        foreach (var price in new[] { "1000", "3000", "5000", "10000" })
        {
            Do("call vehicle_selection.press_left");
            Assert.Equal(price, Text("coin_value"));
        }
        Assert.False(Script<vehicle_selection>().left.GetComponent<Button>().interactable);
        // Two right presses go back to the 3000 price, one coin more than the seeded 2999, so
        // unlock must show coin_bar, leave VehicleSel3 at 0 and keep the coins.
        Do("call vehicle_selection.press_right", "call vehicle_selection.press_right", "call vehicle_selection.unlock");
        Assert.True(Shown("coin_bar"));
        Assert.Equal(0, Pref("VehicleSel3"));
        Assert.Equal(2999, Pref("TotalCoins"));
        // The coin bar is expected to hide within 2 seconds.
        Do("wait 2");
        Assert.False(Shown("coin_bar"));
    }

    [Fact]
    public void ALockedVehicleShowsTheCoinHintAndIsDroppedOnLeaving()
    {
        Garage();
        // Selecting a locked vehicle must show the coin hint and must not start loading.
        Do("call vehicle_selection.press_left", "call vehicle_selection.VehicleSelSelect");
        Assert.True(Shown("coin_bar"));
        Assert.False(Shown("loading"));
        Do("wait 2", "call vehicle_selection.no");
        Assert.False(Shown("coin_bar"));
        Assert.False(Shown("videoPannel"));
        // Leaving must reset VehicleSelection to 0 and return to the level selection in scene 1;
        // reopening the garage then shows only vehicle1 without the Unlock object.
        Do("call vehicle_selection.backToLevel");
        Assert.Equal(0, Pref("VehicleSelection"));
        Assert.True(Shown("LevelSelection"));
        Assert.Equal(1, Scene);
        Do("call level_selection.Garage", "wait 0.1");
        Assert.True(Shown("vehicle1"));
        Assert.False(Shown("vehicle2"));
        Assert.False(Shown("Unlock"));
    }

    [Fact]
    public void AFailedRewardedAdShowsTheNoticeForTwoAndAHalfSeconds()
    {
        Garage();
        // With Advertisement blocked the rewarded ad fails: the notice shows, no coins are paid,
        // and it hides after 2.5 seconds.
        NoAds(typeof(Advertisement));
        Do("call AdManager.ShowAd");
        Assert.True(Shown("rewarded"));
        Assert.Equal(0, Pref("TotalCoins"));
        Do("wait 2.5");
        Assert.False(Shown("rewarded"));
    }

    [Theory]
    [InlineData(true, "AdMob: interstitial (YOUR_ADMOB_INTERSTITIAL_UNIT_ID)", "call level_selection.common")]
    [InlineData(false, "Chartboost: interstitial at Default", "call level_selection.common")]
    [InlineData(true, "AdMob: interstitial (YOUR_ADMOB_INTERSTITIAL_UNIT_ID)", "call level_selection.Garage;wait 0.1;call vehicle_selection.VehicleSelSelect")]
    [InlineData(false, "Chartboost: interstitial at Default", "call level_selection.Garage;wait 0.1;call vehicle_selection.VehicleSelSelect")]
    public void MenuAdChainFallsBackWhenUnityAdsIsNotReady(bool adMobReady, string shown, string commands)
    {
        LevelSelection();
        NoAds(typeof(Advertisement));
        // The log is cleared so the asserts see only lines written by this chain.
        Log.Clear();
        // commands holds semicolon-separated steps, so one row can open the garage and select a
        // vehicle.
        Do(commands.Split(';'));
        // When adMobReady is false the second network is blocked as well, so the third entry of
        // the chain must appear in the log.
        if (!adMobReady) NoAds(typeof(admob.Admob));
        Do("wait 0.2");
        Assert.Contains(shown, Log);
        Assert.DoesNotContain(Log, l => l.StartsWith("Unity Ads: showing"));
    }

    [Fact]
    public void ResultAdChainFallsBackToAdMob()
    {
        // mainUI.inter is static and set before Load, so the logged AdMob line carries its value.
        mainUI.inter = "interstitial";
        Load(3);
        Do("wait 0.1");
        Assert.Contains("AdMob: interstitial (interstitial)", Log);
        Assert.DoesNotContain(Log, l => l.StartsWith("Chartboost"));
    }

    [Theory]
    [InlineData(3, "trolley", "marketpoint")]
    [InlineData(4, "seedSpread", "fieldTaskStart")]
    [InlineData(5, "watertank", "waterpoint")]
    [InlineData(8, "fertilizerSpread", "fieldTaskStart")]
    [InlineData(9, "harvestSpread", "fieldTaskStart")]
    [InlineData(10, "trolley", "lev10fieldPoint")]
    public void AttachTakesTheLevelsToolThenItsNextTarget(int level, string tool, string target)
    {
        Level(level);
        Do("call level_handelling.lockButton");
        // Level 9 uses HarvestConnector instead of Connector; either must hide once the tool is
        // attached.
        Assert.False(Shown(level == 9 ? "HarvestConnector" : "Connector"));
        Assert.Same(Tractor.transform, Obj(tool).transform.parent);
        if (tool == "trolley")
        {
            // The trolley is also joined to the tractor's Rigidbody and pulled as a trailer.
            Assert.Same(Tractor.GetComponent<Rigidbody>(), Obj("trolley").GetComponent<ConfigurableJoint>().connectedBody);
            Assert.True(Obj("trolley").GetComponent<RCCTruckTrailer>().enabled);
        }
        // Waits of 2.9 and then 0.1 bracket a 3-second delay before the next target shows;
        // attaching must not complete the level.
        Do("wait 2.9");
        Assert.False(Shown(target));
        Do("wait 0.1");
        Assert.True(Shown(target));
        Assert.False(level_handelling.IsComplete);
    }

    [Fact]
    public void GamePlayerLockButtonCompletesLevelOneFiveSecondsLater()
    {
        Level(1);
        // Waits of 4.9 and then 0.1 bracket a 5-second delay to completion; a further 0.4 must
        // reach scene 3.
        Do("call GamePlayer.lockButton", "wait 4.9");
        Assert.False(level_handelling.IsComplete);
        Do("wait 0.1");
        Assert.True(level_handelling.IsComplete);
        Do("wait 0.4");
        Assert.Equal(3, Scene);
        // Cash earned is TotalTime times 5, so a TotalTime of 40 would show 200.
        Assert.Equal("Cash Earned :    " + Pref("TotalTime") * 5, Text("CashEarned"));
        Assert.DoesNotContain(Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void FieldTilesCountOnceWhilePloughingAndFromZeroOnEachLevel()
    {
        Level(4);
        // A touch before StartPlough must not count.
        Do("call level_handelling.lockButton", "wait 3", "touch Tractor FieldTile");
        Assert.Equal(0, FieldHandelling.fieldPercent);
        // Touching, leaving and touching the same tile again counts it once, giving 45 and the
        // fieldTaskEnd notice.
        Do("call level_handelling.StartPlough", "touch Tractor FieldTile", "part Tractor FieldTile", "touch Tractor FieldTile", "wait 0.1");
        Assert.Equal(45, FieldHandelling.fieldPercent);
        Assert.True(Shown("fieldTaskEnd"));
        // fieldPercent is static, so loading level 8 must start it from 0 again.
        Level(8);
        Assert.Equal(0, FieldHandelling.fieldPercent);
        Assert.False(Shown("fieldTaskEnd"));
    }

    [Fact]
    public void SevenHundredCropPiecesEndTheHarvest()
    {
        Level(9);
        // One touch on Crop is expected to set cropFieldPercent to 700, which ends the harvest.
        Do("call level_handelling.lockButton", "wait 3", "call level_handelling.StartPlough", "touch Tractor Crop", "wait 0.1");
        Assert.Equal(700, cropfield.cropFieldPercent);
        Assert.True(Shown("fieldTaskEnd"));
        // Reloading the level must hide fieldTaskEnd again.
        Level(9);
        Assert.False(Shown("fieldTaskEnd"));
    }

    [Theory]
    [InlineData(6, "WaterSpray")]
    [InlineData(8, "sprayDust")]
    public void SprayRunsOnlyWhileWorking(int level, string spray)
    {
        Level(level);
        Do("call level_handelling.StartPlough");
        Assert.True(Shown(spray));
        // Level 6 uses WaterSpray and level 8 uses sprayDust, and PloughDust must not play during
        // this work.
        Assert.False(Script<level_handelling>().PloughDust.isPlaying);
        Do("call level_handelling.StopPlough");
        Assert.False(Shown(spray));
    }
}
