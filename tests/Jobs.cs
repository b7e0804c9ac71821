// One short test a job of shared/NOTES.md, driven through host/ as a player drives it, then the
// rules those jobs rest on, each beside its job. The game's state is static, so nothing runs in
// parallel and each test starts a new run (saved values cleared, Main freshly loaded).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    /// <summary>A new run of the game with these action lines; what it printed.</summary>
    static string Run(params string[] lines)
    {
        // Boot's own output, such as the splash ad line from Main, is captured too, ahead of what
        // the lines print.
        var boot = new StringWriter();
        Console.SetOut(boot);
        Host.Boot();
        return boot + More(lines);
    }

    /// <summary>More lines in the same run; what they printed.</summary>
    static string More(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
            if (!Host.Do(line)) break;
        return output.ToString();
    }

    /// <summary>The lines from the menu into level n, then the given ones.</summary>
    static string[] Level(int n, params string[] then)
    {
        // Level 1 goes to loading straight away, while others pass the colour screen first, so
        // level 1 gets a blank line that Do skips. wait 5 covers the loading delay.
        return new[] { "click Play", "click OpenLevel " + n, n == 1 ? "" : "click NextToLS", "wait 5" }.Concat(then).ToArray();
    }

    static string Last(string output, string start)
    {
        // Splitting on \n alone leaves any \r, which TrimEnd removes; Last throws when no line
        // starts with the prefix.
        return output.Split('\n').Last(l => l.StartsWith(start)).TrimEnd();
    }

    static string[] On(string output)
    {
        // The first element is the "on:" label itself. Contains on the array matches whole names,
        // so Tractor does not match Tractor1.
        return Last(output, "on: ").Split(' ');
    }

    static int Count(string output, string line)
    {
        // Whole lines only, so a line that merely contains the text is not counted.
        return output.Split('\n').Count(l => l.TrimEnd() == line);
    }

    // Main menu

    [Fact]
    public void MenuOpensWithSavedSoundAndSplash()
    {
        string o = Run("show");
        Assert.Contains("ad: StartApp showSplash", o);
        Assert.Contains("removeadsbtn", On(o));
        // Boot has already started the menu, so a pref set now is read only when Main loads again
        // after Play and back.
        Host.Boot();
        PlayerPrefs.SetInt("SoundOn", 2);
        o = More("click Play", "click back", "show");
        Assert.Contains("VolumeOn", On(o));
        Assert.DoesNotContain("Volumeoff", On(o));
        // SoundOn=2 stands for sound off, as SoundOffAndOnAreSaved shows, so the volume must be 0.
        Assert.Equal("timeScale 1, volume 0", Last(o, "timeScale"));
    }

    [Fact]
    public void AdsBoughtOffAskForNoAdOrBanner()
    {
        Host.Boot();
        PlayerPrefs.SetInt("ADSUNLOCK", 1);
        // Boot's output went to the earlier writer, so o holds only what follows ads being bought
        // off, and none of it may be an ad call.
        string o = More("click Play", "click back", "show");
        Assert.DoesNotContain("removeadsbtn", On(o));
        // Pause, fail and completion, where other tests see banners and ads, must here print no ad
        // line.
        o += More(Level(2, "click Pause", "click Back", "enter FailTrigger Player", "enter FarmShapes Rower", "show"));
        Assert.Contains("LevelComplete", On(o));
        Assert.DoesNotContain("ad:", o);
    }

    [Fact]
    public void SoundOffAndOnAreSaved()
    {
        string o = Run("click SoundOff", "show");
        Assert.Contains("SoundOn=2", Last(o, "prefs: "));
        Assert.Equal("timeScale 1, volume 0", Last(o, "timeScale"));
        o = More("click SoundOn", "show");
        Assert.Contains("SoundOn=1", Last(o, "prefs: "));
        Assert.Equal("timeScale 1, volume 1", Last(o, "timeScale"));
    }

    [Fact]
    public void MenuButtonsPlayOpenLinksAndExit()
    {
        Assert.Contains("scene LevelSelection", Run("click Play", "show"));
        string o = Run("click RateUs", "click MoreGames", "click PrivacyPolicy", "click Exit", "show");
        // Each of the three links prints one url line. Exit quits, so the show after it is skipped
        // and quit ends the output.
        Assert.Equal(3, o.Split('\n').Count(l => l.StartsWith("url: https://")));
        Assert.EndsWith("quit", o.TrimEnd());
    }

    // Level selection

    [Fact]
    public void LevelSelectionOpensWithLocksCoinsAndTractor()
    {
        string o = Run("click Play", "show");
        Assert.DoesNotContain("LevelLocks0", On(o));
        Assert.Contains("LevelLocks1", On(o));
        Assert.Contains("UnlockLevelsBtn", On(o));
        // show prints NAME: text, and the Coins object's own text reads Coins: 0.
        Assert.Contains("Coins: Coins: 0", o);
        Assert.Contains("Tractors=1", Last(o, "prefs: "));
        // Level 13 is completed with SeedDrop, then Next returns to selection with LevelUnlocked
        // at 13.
        o = Run(Level(13, "enter Farm2 SeedDrop", "click Next", "show"));
        Assert.Contains("LevelUnlocked=13", Last(o, "prefs: "));
        Assert.DoesNotContain("UnlockLevelsBtn", On(o));
        Assert.DoesNotContain("LevelLocks13", On(o));
        Assert.Contains("LevelLocks14", On(o));
    }

    [Fact]
    public void LevelOneLoadsAfterFiveSeconds()
    {
        // 4.9 seconds is 78 frames of 0.0625 plus one of 0.025. The load must not have come yet,
        // and the next 0.1 seconds must bring it.
        string o = Run("click Play", "click OpenLevel 1", "wait 4.9", "show");
        Assert.Contains("scene LevelSelection", o);
        Assert.Contains("LoadingPanel", On(o));
        Assert.Contains("ad: StartApp showSplash", o);
        o = More("wait 0.1", "show");
        Assert.Contains("scene Level1", o);
        Assert.Contains("LevelNumber=1", Last(o, "prefs: "));
    }

    [Fact]
    public void OtherLevelsGoThroughColourThenLoad()
    {
        string o = Run("click Play", "click OpenLevel 7", "show");
        Assert.Contains("ColorSelction", On(o));
        Assert.DoesNotContain("LevelSelectionPanel", On(o));
        o = More("click NextToLS", "show");
        Assert.Contains("LoadingPanel", On(o));
        Assert.Contains("ad: admob showNativeBannerRelative NLMain1", o);
        o = More("wait 5", "show");
        Assert.Contains("scene Level1", o);
        Assert.Contains("LevelNumber=7", Last(o, "prefs: "));
    }

    [Fact]
    public void TractorChoice()
    {
        string o = Run("click Play", "click NextTractor", "show");
        Assert.Contains("Tractors=2", Last(o, "prefs: "));
        Assert.Contains("Tractor2", On(o));
        Assert.Contains("UnlockButton", On(o));
        Assert.DoesNotContain("SelectButton", On(o));
        o = More("click PreviousTractor", "click Select", "show");
        Assert.Contains("Tractors=1", Last(o, "prefs: "));
        Assert.Contains("SelectButton", On(o));
        Assert.Contains("ColorSelction2", On(o));
        Assert.DoesNotContain("TractorSelection", On(o));
    }

    [Fact]
    public void SecondTractorStaysLockedBelowLevelSeven()
    {
        foreach (int unlocked in new[] { 6, 7 })
        {
            Host.Boot();
            PlayerPrefs.SetInt("LevelUnlocked", unlocked);
            string o = More("click Play", "click NextTractor", "show");
            // Level 7 is the threshold: with 6 unlocked the second tractor offers Unlock, and with
            // 7 it offers Select.
            Assert.Equal(unlocked == 7, On(o).Contains("SelectButton"));
            Assert.Equal(unlocked < 7, On(o).Contains("UnlockButton"));
        }
    }

    [Fact]
    public void ColourApplyAsksAndResets()
    {
        Assert.Contains("confirmationPanel", On(Run("click Play", "click OpenLevel 2", "click Apply", "show")));
        // No action sets a slider, so the test writes the first Red slider directly between lines;
        // both No and Yes must reset it to 0.
        Host.Find("Red").GetComponent<Slider>().value = 3;
        string o = More("click ChangeColorNo", "show");
        Assert.Contains("Red: 0", o);
        Assert.DoesNotContain("confirmationPanel", On(o));
        Host.Find("Red").GetComponent<Slider>().value = 3;
        o = More("click Apply", "click ChangeColorYes", "show");
        Assert.Contains("Red: 0", o);
        Assert.DoesNotContain("confirmationPanel", On(o));
    }

    [Fact]
    public void BackOpensMain()
    {
        Assert.Contains("scene Main", Run("click Play", "click back", "show"));
    }

    // Level

    [Fact]
    public void LevelSetUpByNumber()
    {
        // Sound turned off in the menu must carry into the level: VolumeOn shown, Volumeoff
        // hidden.
        Run("click SoundOff");
        string o = More(Level(2, "show"));
        foreach (string name in new[] { "ArrowTriggers1", "Farms", "TractorCam", "InstructionPanels1", "Slider1", "Arrows0", "EquipmentActivators0", "FarmIndicator", "Tractor1", "TractoTireSet10", "VolumeOn" })
            Assert.Contains(name, On(o));
        Assert.DoesNotContain("LevelComplete", On(o));
        Assert.DoesNotContain("Volumeoff", On(o));
        Assert.Contains("ad: admob showBannerRelative defaultBanner", o);
        GameObject tractor = Host.Find("Tractor");
        Assert.True(tractor.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(tractor.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Host.Find("Harvester").GetComponent<RCC_CarControllerV3>().enabled);
        // Same instance: the camera's target must be the tractor's own transform.
        Assert.Same(tractor.transform, Host.Find("Camera").GetComponent<RCC_Camera>().playerCar);
    }

    [Fact]
    public void CountdownEndsInOneFail()
    {
        string o = Run(Level(1, "wait 1", "show"));
        Assert.Contains("TimeText: Time : 159", o);
        // 162 more seconds run past zero, yet the fail comes once, with a single showAd.
        o = More("wait 162", "show");
        Assert.Contains("TimeText: Time : 0", o);
        Assert.Contains("LevelFailPanel", On(o));
        Assert.Equal(1, Count(o, "ad: StartApp showAd"));
    }

    [Fact]
    public void CountdownStopsWhilePaused()
    {
        // timeScale 0 freezes scaled time. 2 seconds gives 158, the 3 paused seconds change
        // nothing, and one more after Back gives 157.
        string o = Run(Level(1, "wait 2", "click Pause", "wait 3", "show"));
        Assert.Contains("TimeText: Time : 158", o);
        o = More("click Back", "wait 1", "show");
        Assert.Contains("TimeText: Time : 157", o);
    }

    [Fact]
    public void AttachHitchesToolAndArmsGoal()
    {
        // Attach 6 in level 4 hitches the lorry: its ground trigger hides, and the Level3Trigger
        // goal shows.
        string[] on = On(Run(Level(4, "click Attach 6", "show")));
        Assert.Contains("Lorry", on);
        Assert.Contains("Level3Trigger", on);
        Assert.DoesNotContain("Lorry2", on);
        Assert.DoesNotContain("Arrows5", on);
        on = On(Run(Level(3, "click Attach 7", "show")));
        Assert.Contains("TRactorNewAttach", on);
        Assert.Contains("LevelTractorTrigger", on);
        Assert.Contains("ArrowTriggers3", on);
        Assert.DoesNotContain("ArrowTriggers2", on);
        Assert.DoesNotContain("TractorGround1", on);
        Assert.DoesNotContain("Arrows6", on);
    }

    [Fact]
    public void PauseBackInstructionAndSound()
    {
        string o = Run(Level(2, "click Pause", "show"));
        Assert.Contains("PausePanel", On(o));
        Assert.Contains("ad: admob showNativeBannerRelative NLMain", o);
        Assert.StartsWith("timeScale 0,", Last(o, "timeScale"));
        o = More("click Back", "click InstructionOk 1", "click SoundOff", "show");
        Assert.DoesNotContain("PausePanel", On(o));
        Assert.DoesNotContain("InstructionPanels1", On(o));
        Assert.Contains("VolumeOn", On(o));
        Assert.Equal("timeScale 1, volume 0", Last(o, "timeScale"));
        o = More("click SoundOn", "show");
        Assert.Contains("Volumeoff", On(o));
        Assert.Contains("SoundOn=1", Last(o, "prefs: "));
    }

    [Fact]
    public void SteeringModeGoesRound()
    {
        Run(Level(2));
        // Each click moves to the next mode; the fourth comes back to wheel steering.
        foreach (var mode in new[] { (true, false), (false, true), (false, false), (true, false) })
        {
            More("click ChangeControls");
            Assert.Equal(mode, (RCC_Settings.Instance.useSteeringWheelForSteering, RCC_Settings.Instance.useAccelerometerForSteering));
        }
    }

    [Fact]
    public void RestartNextMainMenuAndQuit()
    {
        // Restart reloads the level, so one second later the clock reads 159 despite the 10
        // seconds already played.
        string o = Run(Level(2, "wait 10", "click Pause", "click Restart", "wait 1", "show"));
        Assert.Contains("TimeText: Time : 159", o);
        Assert.DoesNotContain("PausePanel", On(o));
        o = More("click Pause", "click Next", "show");
        Assert.Contains("scene LevelSelection", o);
        Assert.StartsWith("timeScale 1,", Last(o, "timeScale"));
        o = Run(Level(2, "click MainMenu", "show"));
        Assert.Contains("ad: StartApp showAd", o);
        Assert.Contains("scene Main", o);
        Assert.EndsWith("quit", Run(Level(2, "click Quit", "show")).TrimEnd());
    }

    [Fact]
    public void FieldWorkCompletesTheLevel()
    {
        string o = Run(Level(2, "click Attach 1", "enter FarmShapes Rower", "show"));
        Assert.Contains("LevelComplete", On(o));
        Assert.Contains("PlaneRow", On(o));
        // 48 because each FarmShapes copy counts once when the rower enters them all.
        Assert.Contains("Slider: 48", o);
        Assert.Contains("LevelUnlocked=2", Last(o, "prefs: "));
        Assert.Equal(1, Count(o, "ad: StartApp showAd"));
        // RowerDown is static and outlives runs, so it is cleared before the click that must set
        // it.
        FarmShapes.RowerDown = false;
        Assert.Contains("anim: Anim0 RowerDown", More("click AnimTriggers 1"));
        Assert.True(FarmShapes.RowerDown);
    }

    [Fact]
    public void ZoneCountsOnceAndOnlyForTheLevelsTool()
    {
        string o = Run(Level(2, "enter FarmShapes SeedLine", "enter Farm2 Rower", "show"));
        // A tool other than the level's counts for nothing, so the slider stays at 0.
        Assert.Contains("Slider: 0", o);
        // Entering the same 48 zones a second time adds nothing, so progress stays 48, not 96.
        More("enter FarmShapes Rower", "enter FarmShapes Rower");
        Assert.Equal(48, LevelCompleteManager.Progress);
    }

    [Fact]
    public void CompletingAgainNeverLowersTheUnlock()
    {
        Host.Boot();
        PlayerPrefs.SetInt("LevelUnlocked", 5);
        // Completing level 2 with 5 already unlocked must leave 5.
        string o = More(Level(2, "enter FarmShapes Rower", "show"));
        Assert.Contains("LevelComplete", On(o));
        Assert.Contains("LevelUnlocked=5", Last(o, "prefs: "));
        Host.Boot();
        PlayerPrefs.SetInt("LevelUnlocked", 8);
        o = More(Level(3, "click Attach 7", "enter LevelTractorTrigger FillTrigger", "show"));
        Assert.Contains("LevelComplete", On(o));
        Assert.Contains("LevelUnlocked=8", Last(o, "prefs: "));
    }

    [Fact]
    public void GoalTriggersComplete()
    {
        string o = Run(Level(3, "click Attach 7", "enter LevelTractorTrigger FillTrigger", "show"));
        Assert.Contains("LevelComplete", On(o));
        Assert.Contains("LevelUnlocked=3", Last(o, "prefs: "));
        // The level completes 15 seconds after LevelCompleteTrig is entered: not yet at 14.9, done
        // at 15.
        o = Run(Level(4, "click Attach 6", "enter Level3Trigger FillTrigger", "wait 16", "enter LevelCompleteTrig FillTrigger", "wait 14.9", "show"));
        Assert.DoesNotContain("LevelComplete", On(o));
        o = More("wait 0.1", "show");
        Assert.Contains("LevelComplete", On(o));
        Assert.Contains("LevelUnlocked=4", Last(o, "prefs: "));
    }

    [Fact]
    public void InFieldSequences()
    {
        // LevelCompleteTrig shows 16 seconds after Level3Trigger is entered: not at 15.9, shown at
        // 16, with Level3Trigger then hidden.
        string o = Run(Level(4, "click Attach 6", "enter Level3Trigger FillTrigger", "wait 15.9", "show"));
        Assert.Contains("anim: Anim Activate", o);
        Assert.Contains("TractorWheat", On(o));
        Assert.DoesNotContain("LevelCompleteTrig", On(o));
        o = More("wait 0.1", "show");
        Assert.Contains("LevelCompleteTrig", On(o));
        Assert.DoesNotContain("Level3Trigger", On(o));
        // MyTarget is static, so it is cleared before the run that must set it.
        bl_MiniMapItem.MyTarget = null;
        o = Run(Level(6, "click Attach 6", "enter Level5Trigger FillTrigger", "show"));
        Assert.Contains("ScreenFade", On(o));
        // The fade ends within 1.5 seconds. Within 2 more, the minimap must point at
        // LevelCompleteTrig and the tractor's controller must be on.
        o = More("wait 1.5", "show");
        Assert.Contains("Cows", On(o));
        Assert.DoesNotContain("ScreenFade", On(o));
        More("wait 2");
        Assert.Same(Host.Find("LevelCompleteTrig").transform, bl_MiniMapItem.MyTarget);
        Assert.True(Host.Find("Tractor").GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Contains("GrainDropBtn", On(Run(Level(13, "enter OutsideFieldTrigger HarvesterFiller", "show"))));
    }

    [Fact]
    public void FailTriggerFailsOnce()
    {
        // A second entry must not fail the level again, so there is one showAd.
        string o = Run(Level(2, "enter FailTrigger Player", "enter FailTrigger Player", "show"));
        Assert.Contains("LevelFailPanel", On(o));
        Assert.Equal(1, Count(o, "ad: StartApp showAd"));
    }

    [Fact]
    public void AttachPrompt()
    {
        Assert.Contains("Attach", On(Run(Level(2, "enter Rower2 Attach", "show"))));
        // Leaving a tool's trigger hides the prompt, and entering the lorry from the front shows
        // ReverseOnly instead.
        string[] on = On(More("exit Rower2 Attach", "enter Lorry2 Front", "show"));
        Assert.Contains("ReverseOnly", on);
        Assert.DoesNotContain("Attach", on);
        on = On(More("exit Lorry2 Front", "show"));
        Assert.DoesNotContain("ReverseOnly", on);
    }

    [Fact]
    public void GrainDropButtonWhileInside()
    {
        Assert.Contains("GrainDropBtn", On(Run(Level(2, "enter Level10Trig Level10", "show"))));
        Assert.DoesNotContain("GrainDropBtn", On(More("exit Level10Trig Level10", "show")));
    }

    [Fact]
    public void TyreFollowsWheel()
    {
        Run(Level(2));
        // Only rotation y is checked; ParentTyre must take it from SetParentTyre within 0.1
        // seconds.
        Host.Find("SetParentTyre").transform.rotation = new Quaternion { y = 0.5f, w = 0.5f };
        More("wait 0.1");
        Assert.Equal(0.5f, Host.Find("ParentTyre").transform.rotation.y);
    }
}
