using System;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does, played through the host's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMenuAfterOneSecond()
    {
        // 0.9 s is 45 frames, short of the splash delay; 0.2 s more makes 1.1 s, and the queued
        // load runs at the end of the frame that asked for it.
        Do("wait 0.9");
        Assert.Equal(0, Scene);
        Do("wait 0.2");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MenuStartShowsAdsLoadingThenTheMenu()
    {
        // Sound is saved as 0 beforehand, yet by 3.1 s the test expects it saved as 1 with the
        // music at full volume.
        Load(1, ("Sound", 0));
        Do("wait 0.9");
        Assert.Contains(Log, l => l.StartsWith("AdMob: banner defaultBanner"));
        Assert.True(Shown("loading"));
        Assert.False(Shown("mainMenu"));
        Assert.DoesNotContain(Log, l => l.StartsWith("AdMob: interstitial"));
        Do("wait 0.2");
        Assert.Contains("AdMob: interstitial (YOUR_ADMOB_INTERSTITIAL_UNIT_ID)", Log);
        Do("wait 2");
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("loading"));
        Assert.Equal(1, Pref("Sound"));
        Assert.Equal(1, Obj("bg_music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void MenuButtons()
    {
        Load(1);
        Do("wait 3.1", "call mainUI.Play");
        Assert.True(Shown("LevelSelection"));
        Do("call mainUI.backFromLevlSel");
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("LevelSelection"));
        Do("call mainUI.rate_us", "call mainUI.more_games", "call mainUI.share");
        // Of the three link buttons, exactly two are expected to open a Play Store page.
        Assert.Equal(2, Log.Count(l => l.StartsWith("Opened https://play.google.com/store/")));
        Do("call mainUI.quit");
        Assert.True(Shown("quitPannel"));
        Do("call mainUI.no");
        Assert.False(Shown("quitPannel"));
        Assert.False(Engine.Quit);
        Do("call mainUI.quit", "call mainUI.yes");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SoundTogglesMusicIconsAndClicks()
    {
        Load(1);
        // A single sound_on call before Play is expected to leave sound off, so the Play click
        // must stay silent.
        Do("wait 3.1", "call mainUI.sound_on", "call mainUI.Play");
        Assert.Equal(0, Pref("Sound"));
        Assert.Equal(0, Obj("bg_music").GetComponent<AudioSource>().volume);
        Assert.True(Shown("soundOff"));
        Assert.False(Shown("soundOn"));
        Assert.False(Obj("click").GetComponent<AudioSource>().isPlaying);
        Do("call mainUI.sound_on");
        Assert.Equal(1, Pref("Sound"));
        Assert.Equal(1, Obj("bg_music").GetComponent<AudioSource>().volume);
        Assert.True(Shown("soundOn"));
        Assert.True(Obj("click").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LevelSelectionOpensAtTheHighestLevel()
    {
        LevelSelection(("HighestLevelA1", 5));
        // With level 5 the highest reached, the second of three pages opens, five locks are hidden
        // and level 5 is selected and saved.
        Assert.Equal(new[] { false, true, false }, Script<level_selection>().pages.Select(p => p.activeInHierarchy));
        Assert.Equal(5, Script<level_selection>().lock_lev.Count(l => !l.activeInHierarchy));
        Assert.False(Shown("lock_lev5"));
        Assert.True(Shown("selectedImage5"));
        Assert.Equal(5, Pref("SelectLevel"));
        Assert.True(Obj("left").GetComponent<Button>().interactable);
        Assert.True(Obj("right").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PickALevelAndTurnThePages()
    {
        LevelSelection(("HighestLevelA1", 2));
        // Level 2 is open, so its select button shows; level 3 is locked, which hides the button
        // but still highlights it and saves SelectLevel 3.
        Do("call level_selection.level2");
        Assert.True(Shown("selectedImage2"));
        Assert.True(Shown("LevelSelectButton"));
        Do("call level_selection.level3");
        Assert.True(Shown("selectedImage3"));
        Assert.False(Shown("LevelSelectButton"));
        Assert.Equal(3, Pref("SelectLevel"));
        Do("call level_selection.press_left");
        Assert.True(Shown("pages2"));
        Assert.False(Shown("pages1"));
        Do("call level_selection.press_right");
        Assert.True(Shown("pages1"));
    }

    [Fact]
    public void PlayALevelAfterTheAdChain()
    {
        LevelSelection();
        // Counted from the common call: loading and the video ad by 0.2 s, still the menu at 2.5
        // s, gameplay by 2.6 s.
        Do("call level_selection.common", "wait 0.2");
        Assert.True(Shown("loading"));
        Assert.False(Shown("LevelSelection"));
        Assert.Contains("Unity Ads: showing video", Log);
        Do("wait 2.3");
        Assert.Equal(1, Scene);
        Do("wait 0.1");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void GarageBrowsesWithLockAndPrice()
    {
        Garage(("TotalCoins", 1500), ("VehicleSelection", 3));
        Assert.True(Shown("VehicleSelection"));
        Assert.Equal(0, Pref("VehicleSelection"));
        Assert.Equal("1500", Text("Coin_text"));
        // Vehicle 2 is not owned, so its unlock panel shows the 1000 price; vehicle 1 needs none.
        Do("call vehicle_selection.press_left");
        Assert.True(Shown("vehicle2"));
        Assert.False(Shown("vehicle1"));
        Assert.True(Shown("Unlock"));
        Assert.Equal("1000", Text("coin_value"));
        Do("call vehicle_selection.press_right");
        Assert.True(Shown("vehicle1"));
        Assert.False(Shown("Unlock"));
    }

    [Fact]
    public void BuyAVehicle()
    {
        Garage(("TotalCoins", 1500));
        // Buying vehicle 2 takes its 1000 price: 1500 - 1000 = 500, saved and shown, and
        // VehicleSel2 = 1 marks it owned.
        Do("call vehicle_selection.press_left", "call vehicle_selection.unlock");
        Assert.Equal(1, Pref("VehicleSel2"));
        Assert.Equal(500, Pref("TotalCoins"));
        Assert.Equal("500", Text("Coin_text"));
        Assert.False(Shown("Unlock"));
    }

    [Fact]
    public void DriveTheChosenVehicle()
    {
        Garage(("VehicleSel2", 1));
        // VehicleSel2 already 1 means vehicle 2 is owned and can be chosen; its zero-based index 1
        // is saved as VehicleSelection.
        Do("call vehicle_selection.press_left", "call vehicle_selection.VehicleSelSelect");
        Assert.True(Shown("loading"));
        Do("wait 0.2");
        Assert.Contains("Unity Ads: showing video", Log);
        Assert.False(Obj("VehicleSelection").GetComponent<Canvas>().enabled);
        Do("wait 1");
        Assert.Equal(2, Scene);
        Assert.Equal(1, Pref("VehicleSelection"));
    }

    [Fact]
    public void AFinishedRewardedAdPays500()
    {
        Garage(("TotalCoins", 100));
        Do("call AdManager.ShowAd");
        Assert.Equal(600, Pref("TotalCoins"));
        Assert.Equal("600", Text("Coin_text"));
        Assert.False(Shown("rewarded"));
    }

    [Fact]
    public void ShowroomSpinsHalfADegreeAFrame()
    {
        LevelSelection();
        // Garage is not used because its extra 0.1 s wait would add 5 frames: 1 s is 50 frames,
        // and at half a degree a frame that is 25 degrees about the vertical axis.
        Do("call level_selection.Garage", "wait 1");
        var expected = Quaternion.CreateFromAxisAngle(Vector3.UnitY, 25 * MathF.PI / 180);
        Assert.True(Math.Abs(Quaternion.Dot(expected, Obj("Showroom").transform.rotation)) > 0.99999f);
    }

    [Fact]
    public void LevelStartPlacesTheTractorAndRunsTheIntro()
    {
        // Level 6 with vehicle 2: the host's layout puts the start at (6,0,0) and the end camera
        // at (0,6,0), and only level[5] should be active.
        Load(2, ("SelectLevel", 6), ("VehicleSelection", 2));
        Do("wait 0.1");
        var level = Script<level_handelling>();
        Assert.Same(level.availableMaterial[2], Obj("Tractor_mat").GetComponent<MeshRenderer>().materials[1]);
        Assert.Equal(new Vector3(6, 0, 0), Tractor.transform.position);
        Assert.Equal(new Vector3(0, 6, 0), level.endPointCam.transform.position);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 10).Where(i => level.level[i].activeInHierarchy));
        Assert.Same(Tractor.transform, level.watertank.transform.parent);
        Assert.True(Shown("startlevelAnim"));
        // The intro shows the end-point camera by 4 s and hands over to the player's camera by 8
        // s; Level's 8.1 s wait lands just past this.
        Do("wait 4");
        Assert.True(Shown("endPointCam"));
        Assert.False(Shown("RCCCam"));
        Do("wait 4");
        Assert.True(Shown("RCCCam"));
        Assert.True(Shown("instruct_panel"));
        Assert.True(Obj("RCCCanvas").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void TimerRunsOutIntoAFail()
    {
        Load(2);
        // The clock reads 90 s left after 10 s and TimeUp shows by 99.5 s; the result scene
        // follows between 100.4 and 100.6 s.
        Do("wait 10");
        Assert.Equal("01 : 30", Text("Time"));
        Do("wait 89.5");
        Assert.True(Shown("TimeUp"));
        Do("wait 0.9");
        Assert.Equal(2, Scene);
        Do("wait 0.2");
        Assert.Equal(3, Scene);
        Assert.True(Shown("levelFail"));
    }

    [Fact]
    public void AttachingOnLevelOneCompletesIt()
    {
        Level(1);
        // Level 1's task is the attach itself; counted from lockButton, IsComplete turns true
        // between 3.4 and 3.6 s and the result scene loads by 3.9 s.
        Do("call level_handelling.lockButton");
        Assert.False(Shown("Connector"));
        Assert.True(Shown("taskEndCam"));
        Do("wait 3.4");
        Assert.False(level_handelling.IsComplete);
        Do("wait 0.2");
        Assert.True(level_handelling.IsComplete);
        Do("wait 0.3");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void PloughingFortyFiveTilesEndsTheFieldTask()
    {
        Level(2);
        // StartPlough is needed because field tiles count only while level_handelling.IsPloughing
        // is set; one touch command then reaches all 45 tiles of level 2, each counting once.
        Do("call level_handelling.lockButton", "wait 3", "call level_handelling.StartPlough");
        Assert.True(Script<level_handelling>().PloughDust.isPlaying);
        Do("touch Tractor FieldTile", "wait 0.1");
        Assert.Equal(45, FieldHandelling.fieldPercent);
        Assert.True(Shown("fieldTaskEnd"));
        Do("call level_handelling.StopPlough");
        Assert.False(Script<level_handelling>().PloughDust.isPlaying);
    }

    [Fact]
    public void MarketShowsTheCargoThenTheEndPoint()
    {
        Level(3);
        // 3.1 s covers the cutscene after attaching; Shop then takes steering away, and 2.1 s
        // later control, the minimap and the end point are back.
        Do("call level_handelling.lockButton", "wait 3.1");
        Assert.True(Shown("marketpoint"));
        Do("call level_handelling.Shop");
        Assert.True(Shown("seedBag"));
        Assert.True(Shown("marketCam"));
        Assert.False(Shown("Market"));
        Assert.False(Tractor.GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Do("wait 2.1");
        Assert.True(Tractor.GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Assert.False(Tractor.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Shown("MiniMapCam"));
        Assert.False(Shown("marketCam"));
        Assert.True(Shown("levelEndPoint"));
    }

    [Fact]
    public void WaterPointFillsTheTank()
    {
        Level(5);
        Do("call level_handelling.lockButton", "wait 3.1", "touch Tractor Water");
        Assert.True(Shown("waterbtn"));
        Assert.Equal(3, Player.TaskNo);
        Do("part Tractor Water");
        Assert.False(Shown("waterbtn"));
        Do("touch Tractor Water", "call level_handelling.waterfill", "wait 5.9");
        Assert.False(Shown("watertankfill"));
        Do("wait 0.2");
        Assert.True(Shown("watertankfill"));
        Assert.False(Tractor.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Shown("MiniMapCam"));
        Assert.True(Shown("levelEndPoint"));
        Assert.False(Shown("waterbtn"));
    }

    [Fact]
    public void SteeringWheelIsOffDuringTheCutscene()
    {
        Level(4);
        Do("call level_handelling.lockButton");
        Assert.False(Tractor.GetComponent<RCCCarControllerV2>().steeringWheelControl);
        Do("wait 3.1");
        Assert.True(Tractor.GetComponent<RCCCarControllerV2>().steeringWheelControl);
    }

    [Fact]
    public void CompletingSavesTheTimeLeft()
    {
        Level(4);
        // Called 8.1 s into the level, which by the timer test leaves about 91.9 s; the whole 91
        // is expected as TotalTime.
        Do("call level_handelling.LevelComplete", "wait 0.3");
        Assert.Equal(3, Scene);
        Assert.Equal(91, Pref("TotalTime"));
    }

    [Fact]
    public void ResultPaysFiveCashPerSecondLeft()
    {
        level_handelling.IsComplete = true;
        // 40 s left at 5 cash a second is 200, so 100 coins become 300; finishing level 3 while it
        // is the highest raises HighestLevelA1 to 4.
        Load(3, ("SelectLevel", 3), ("HighestLevelA1", 3), ("TotalTime", 40), ("TotalCoins", 100));
        Do("wait 0.1");
        Assert.True(Shown("levelComplete"));
        Assert.Equal(4, Pref("HighestLevelA1"));
        Assert.Equal("Cash Earned :    200", Text("CashEarned"));
        Assert.Equal(300, Pref("TotalCoins"));
        Assert.Equal("300", Text("TotalCash"));
        Assert.Equal(0, Obj("Bg").GetComponent<AudioSource>().volume);
        Assert.Contains("Chartboost: interstitial at Default", Log);
    }

    [Fact]
    public void ResultButtons()
    {
        // IsComplete stays false from GameTest, so each Load(3) starts a fresh failed result
        // screen before one button is tried.
        Load(3);
        Do("wait 0.1", "call level_end.Restart");
        Assert.True(Shown("levelLoad"));
        Do("wait 1");
        Assert.Equal(2, Scene);
        Load(3);
        Do("wait 0.1", "call level_end.next", "wait 1.1");
        Assert.True(Shown("LevelSelection"));
        Load(3);
        Do("wait 0.1", "call level_end.menu", "wait 1.1");
        Assert.Equal(1, Scene);
        Assert.True(Shown("loading"));
    }
}
