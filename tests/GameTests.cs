using System;
using System.IO;
using System.Linq;
using GameExtension;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test's expected numbers assume the empty prefs and default scene made by the constructor,
/// unless the test changes prefs and calls Player.Setup again.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Player.Main sets FilePath from PLAYERPREFS_FILE in
        // SecondStart_FindsSettingsAndProgressOfTheFirst. Resetting it before DeleteAll keeps
        // later tests from using that file.
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        Player.Setup();
    }

    static T UI<T>() where T : UIBase { return XSingleton<UIManager>.Instance.GetUI<T>(); }
    /// <summary>
    /// Throws if the path is missing or has no Text, since Player.Find then gives null.
    /// </summary>
    static string Text(string path) { return Player.Find(path).GetComponent<Text>().text; }
    static bool Shown(string path) { return Player.Find(path).activeInHierarchy; }
    static GameManager Gm { get { return GameManager.instance; } }

    // Lands on the next platforms (hit) or beside the next one (miss), a frame at a time.
    static void Jump(int count, bool hit = true)
    {
        // mPlatforms[mSteps] is the next platform to land on. For a platform at x 1.0, a hit puts
        // the role at 1.5 and a miss at 3.0. Frames step until mSteps changes or the revive screen
        // opens. The 200-frame cap ends the loop if neither happens.
        for (int i = 0; i < count; i++)
        {
            int steps = GameManager.mSteps;
            Gm.mRoleX = Gm.mPlatforms[steps].transform.localPosition.x + (hit ? 0.5f : 2f);
            for (int f = 0; f < 200 && GameManager.mSteps == steps && !UI<UIRevive>().IsAppear; f++) Engine.Step();
        }
    }

    static void StartRun()
    {
        // With the tutorial marked done, OnBtnStart starts a run; otherwise it opens UITeach, as
        // Tutorial_ShowsOnceThenStartsTheGame expects.
        Util.SaveTutorialFinished();
        Player.Run("click UIStart OnBtnStart");
    }

    [Fact]
    public void Start_ShowsStartScreenAndCountsOneLoginADay()
    {
        Assert.True(UI<UIMain>().IsAppear && UI<UIStart>().IsAppear);
        Assert.Equal("关卡 1", Text("UIStart/TextLevel"));
        Assert.Equal("滑动控制移动", Text("UIStart/BestScoreText"));
        Assert.Equal("0", Text("UIMain/ButtonDiamond"));
        Assert.Equal("0/3", Text("UIStart/TaskGreen/mTextDesc"));
        // A second Setup on the same prefs must not add a login day, so a repeat start on the same
        // day still counts one.
        Player.Setup();
        Assert.Equal(1, Util.GetLoginDays());
    }

    [Fact]
    public void Settings_MenuSlidesAndTogglesAreShownAndSaved()
    {
        Player.Run("click UIStart OnOpenSet");
        Player.Wait(0.6f);
        // Setup gives ButtonVoice (index 2) a YMoveDis of 150 × 3 = 450, so after the 0.6 s slide
        // it is expected at y -450, and back at 0 once the menu closes.
        Assert.Equal(-450f, Player.Find("UIStart/ButtonVoice").transform.localPosition.y, 3);
        Player.Run("click UIStart OnBtnSound");
        Player.Run("click UIStart OnBtnVibrate");
        Assert.False(Util.CanSound);
        Assert.False(Util.CanVibrate);
        Assert.True(Shown("UIStart/ButtonVoice/ImageState") && Shown("UIStart/ButtonShake/ImageState"));
        Assert.False(Shown("UIStart/ButtonAds/ImageState"));
        AudioCenter.playSound(AudioCenter.SoundGetGift);
        // With sound turned off, playSound must leave no "sound:" line in the screen text.
        Assert.DoesNotContain("sound:", Player.Show());
        Player.Run("click UIStart OnOpenSet");
        Player.Wait(0.6f);
        Assert.Equal(0f, Player.Find("UIStart/ButtonVoice").transform.localPosition.y, 3);
    }

    [Fact]
    public void SecondStart_FindsSettingsAndProgressOfTheFirst()
    {
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        TextWriter stdout = Console.Out;
        try
        {
            // Each Main reads commands from the given input until it ends, then saves prefs to the
            // temp file; output is discarded. DeleteAll empties the in-memory prefs, so the second
            // Main only sees the first run's sound setting and login through the file it loads.
            Console.SetOut(new StringWriter());
            Console.SetIn(new StringReader("click UIStart OnBtnSound\n"));
            Player.Main();
            PlayerPrefs.DeleteAll();
            Console.SetIn(new StringReader(""));
            Player.Main();
        }
        finally
        {
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
            File.Delete(file);
        }
        Assert.False(Util.CanSound);
        Assert.Equal(1, Util.GetLoginDays());
    }

    [Fact]
    public void RoleShop_UnlocksByProgressAndBuysWithDiamonds()
    {
        // Three plays plus green task id 4 are expected to unlock two of five roles. Child 2 is
        // flagged new and child 3 is still masked.
        for (int i = 0; i < 3; i++) Util.AddPlayTimes();
        Util.SetTaskGreenId(4);
        Util.SetDiamond(60);
        Player.Setup();
        Assert.True(Shown("UIStart/ImageNewRole"));
        Player.Run("click UIStart OnOpenRoleShop");
        Assert.Equal("2/5", Text("UIRoleShop/mTextRate"));
        Assert.True(Shown("UIRoleShop/mContent/2/mImageNew"));
        Assert.True(Shown("UIRoleShop/mContent/3/mImageMask"));

        Player.Run("click UIRoleShop/mContent/1 OnSelectRole");
        // Child 1 shows "60/50": 60 diamonds against a price of 50. Buying leaves 60 - 50 = 10 and
        // selects role id 2. Shop children map to role ids one higher than their index.
        Assert.Equal("60/50", Text("UIItemDetail/mTextRate"));
        Player.Run("click UIItemDetail OnBtnBuy");
        Assert.False(UI<UIItemDetail>().IsAppear);
        Assert.Equal(10, GameManager.instance.diamond);
        Assert.Equal(2, Util.GetRoleIdx());
        Assert.True(Shown("UIRoleShop/mContent/1/mImageSelect"));
        Assert.False(Shown("UIRoleShop/mContent/0/mImageSelect"));

        Player.Run("click UIRoleShop/mContent/2 OnSelectRole");
        Assert.Equal(3, Util.GetRoleIdx());
        Player.Run("click UIRoleShop OnCloseShop");
        // Closing the shop is expected to destroy its item children and clear the new-role badge
        // on the start screen.
        Assert.Equal(0, Player.Find("UIRoleShop/mContent").transform.childCount);
        Assert.False(Shown("UIStart/ImageNewRole"));
    }

    [Fact]
    public void PlatformShop_ShowsTaskDetailAndSelectsWhatTasksUnlocked()
    {
        Player.Run("click UIStart OnOpenPlatformShop");
        Assert.Equal("1/4", Text("UIPlatformShop/mTextRate"));
        Player.Run("click UIPlatformShop/mContent/2 OnSelectPlatform");
        // A locked platform shows its unlock condition and no buy button. Setting red task id 104
        // then unlocks it, and selecting it picks platform id 103.
        Assert.Equal("累计得分100解锁", Text("UIItemDetail/mTextDetail"));
        Assert.False(Shown("UIItemDetail/mButtonBuy"));
        Player.Run("click UIItemDetail OnBtnClose");
        Player.Run("click UIPlatformShop OnCloseShop");

        Util.SetTaskRedId(104);
        Player.Run("click UIStart OnOpenPlatformShop");
        Assert.Equal("2/4", Text("UIPlatformShop/mTextRate"));
        Player.Run("click UIPlatformShop/mContent/2 OnSelectPlatform");
        Assert.False(UI<UIItemDetail>().IsAppear);
        Assert.Equal(103, Util.GetPlatformIdx());
    }

    [Fact]
    public void Upgrade_SpendsDiamondsShowsTheNextDecorationAndMovesTheCameraBack()
    {
        // With 0 diamonds the upgrade must do nothing. With 25 it costs 10, leaving 15, and the
        // next price shows 20.
        Player.Run("click UIStart OnBtnUpgrade");
        Assert.Equal(0, UpgradeManager.instance.level);
        Util.SetDiamond(25);
        Player.Setup();
        Assert.True(Shown("UIStart/ImageArrow"));
        Player.Run("click UIStart OnBtnUpgrade");
        Assert.Equal(15, Util.GetDiamond());
        Assert.Equal("15", Text("UIMain/ButtonDiamond"));
        Assert.True(UpgradeManager.instance.UPGRADABLES[0].activeSelf);
        Assert.False(UpgradeManager.instance.UPGRADABLES[1].activeSelf);
        Assert.False(SmoothCamera2D.instance.enabled);
        Player.Wait(1f);
        // The camera goes to Decor1's cameraPositionZ, -12 - 3 × 0 = -12 from Setup, while
        // SmoothCamera2D is off. After 2.1 s more it returns to the -9.08 set in Setup, and the
        // smoothing is back on.
        Assert.Equal(-12f, Gm.mMainCamera.transform.position.z, 3);
        Assert.Equal("20", Text("UIStart/TextPrice"));
        Player.Wait(2.1f);
        Assert.Equal(-9.08f, Gm.mMainCamera.transform.position.z, 3);
        Assert.Equal(0f, UpgradeManager.instance.UPGRADABLES[0].transform.localPosition.y, 3);
        Assert.True(SmoothCamera2D.instance.enabled);
    }

    [Fact]
    public void Tutorial_ShowsOnceThenStartsTheGame()
    {
        Player.Run("click UIStart OnBtnStart");
        Assert.True(UI<UITeach>().IsAppear);
        Assert.Empty(Gm.mPlatforms);
        Player.Run("click UITeach OnBtnOK");
        Assert.False(UI<UITeach>().IsAppear || UI<UIStart>().IsAppear);
        // Only UIMain is expected on the UI stack once the tutorial closes and 30 platforms are
        // built. The play is counted by calling StartTheGame directly.
        Assert.Equal(30, Gm.mPlatforms.Count);
        Assert.Equal(1, XSingleton<UIManager>.Instance.UIStackCount);
        Gm.StartTheGame();
        Assert.Equal(1, Util.GetPlayTimes());
        Assert.False(Util.IsShowTutorial());
    }

    [Fact]
    public void GiftBoxes_OpenForCompletedTasksAndMoveToTheNextTask()
    {
        for (int i = 0; i < 3; i++) Util.AddPlayTimes();
        // Three plays and a total score of 120 are expected to open a gift box for the finished
        // red task as the scene loads, with its sound playing.
        Util.ForceSetTotalScore(120);
        Player.Setup();
        Assert.True(UI<UIGiftBox>().IsAppear);
        Assert.Contains("sound: Sound/SoundGetGift", Player.Show());
        Player.Run("click UIGiftBox OnBtnOpenBox");
        Assert.False(Player.Find("UIGiftBox/m_ButtonOpen").GetComponent<Button>().enabled);
        // The open button is disabled during the 0.8 s opening animation.
        Player.Wait(0.8f);
        Assert.True(Shown("UIGiftBox/m_RootShowResult"));
        Player.Run("click UIGiftBox OnBtnEquip");
        Assert.Equal(104, Util.GetLastTaskRed());
        Assert.Equal(103, Util.GetPlatformIdx());
        // Equipping the platform reward advances the red task to 104 and takes 100 from the score:
        // 120 - 100 = 20. The next red task then shows "20/250".
        Assert.Equal(20, Util.GetTotalScore());

        Player.Wait(0.6f);
        Assert.True(UI<UIGiftBox>().IsAppear);
        // After 0.6 s the green-task box follows. Declining it keeps the default role but still
        // advances the green task, to 4.
        Player.Run("click UIGiftBox OnBtnThanks");
        Assert.Equal(4, Util.GetLastTaskGreen());
        Assert.Equal(RoleForm.DefaultID, Util.GetRoleIdx());
        Player.Wait(0.6f);
        Assert.False(UI<UIGiftBox>().IsAppear || UIManager.IsOpenGiftBox);
        Assert.Equal("20/250", Text("UIStart/TaskRed/mTextDesc"));
        Assert.Equal("1/2", Text("UIStart/TaskGreen/mTextDesc"));
    }

    [Fact]
    public void Tasks_PastTheLastTaskAreHiddenAndOpenNoGift()
    {
        // Task ids one past the last defined task must hide both task widgets and open no gift
        // box, even with a high score.
        Util.SetTaskGreenId(RoleForm.LastTaskID + 1);
        Util.SetTaskRedId(PlatformForm.LastTaskID + 1);
        Util.ForceSetTotalScore(1000);
        Player.Setup();
        Assert.False(Shown("UIStart/TaskRed") || Shown("UIStart/TaskGreen"));
        Assert.False(UI<UIGiftBox>().IsAppear);
    }

    [Fact]
    public void Swipe_MovesTheRoleUnlessThePointerIsOnUI()
    {
        StartRun();
        Player.Run("touch 500");
        Player.Run("touch 650");
        // A drag from 500 to 650 is expected to move the role to x 1.5. Once the pointer is
        // flagged over UI, a longer drag must leave it there.
        Assert.Equal(1.5f, Gm.mRoleX, 3);
        Player.Run("release");
        EventSystem.current.m_PointerOverUI = true;
        Player.Run("touch 500");
        Player.Run("touch 900");
        Assert.Equal(1.5f, Gm.mRoleX, 3);
    }

    [Fact]
    public void Level_StepsFillTheBarAndAPassRaisesTheLevelAndPaysTheBonus()
    {
        StartRun();
        // The expected platform counts for levels 1, 2 and 3 are 30, 40 and 50, rising by 10 per
        // level.
        Assert.Equal(30, GameHelper.GetNumberOfPlatform());
        int onPlatforms = Gm.mPlatforms.Count(p => p.mHasDiamond);
        Jump(10);
        Assert.Equal(10, GameManager.mSteps);
        Assert.True(UI<UIMain>().m_ImageLevel.rectTransform.localPosition.x > 50f);
        Jump(20);
        int diamonds = Util.GetDiamond();
        // Landing on all 30 platforms must collect exactly the diamonds placed on them, raise the
        // level to 2 and open the reward screen with 3 bonus uses.
        Assert.Equal(onPlatforms, diamonds);
        Assert.Equal(diamonds.ToString(), Text("UIMain/ButtonDiamond"));
        Assert.Equal(2, GameHelper.ENDLESS_LEVEL);
        Assert.Equal("(3/3)", Text("UIPassedReward/m_RemainCount"));

        Player.Run("click UIPassedReward OnBtnVideo");
        Player.Wait(1.3f);
        // A watched bonus video adds 23 diamonds and uses one bonus, leaving 2. The run's 30 steps
        // become the best and total score.
        Assert.Equal(diamonds + 23, Util.GetDiamond());
        Assert.Equal(2, Util.GetDoubleRewardCount());
        Assert.Equal("30", Text("UINewRecord/mTextScore"));
        Assert.Equal(30, Util.GetBestScore());
        Assert.Equal(30, Util.GetTotalScore());
        Player.Run("click UINewRecord OnCloseNewRecordUI");
        Assert.True(UI<UIStart>().IsAppear);
        Assert.Equal("关卡 2", Text("UIStart/TextLevel"));

        Player.Run("click UIStart OnBtnStart");
        Assert.Equal(40, Gm.mPlatforms.Count);
        Jump(40);
        Player.Run("click UIPassedReward OnBtnThanks");
        // Declining the bonus with Thanks must not use one, so the count stays 2.
        Assert.Equal(2, Util.GetDoubleRewardCount());
        Assert.Equal("40", Text("UINewRecord/mTextScore"));

        Player.Run("click UINewRecord OnCloseNewRecordUI");
        Player.Run("click UIStart OnBtnStart");
        Jump(Gm.mPlatforms.Count);
        Player.Run("ads notready");
        Player.Run("click UIPassedReward OnBtnVideo");
        // With no ad ready, the video button skips straight to the new-record screen.
        Assert.False(UI<UIPassedReward>().IsAppear);
        Assert.True(UI<UINewRecord>().IsAppear);
    }

    [Fact]
    public void Level_PassWithoutBonusUsesLeftEndsTheRun()
    {
        // With no bonus uses left, a pass skips the reward screen entirely.
        Util.SetDoubleRewardCount(0);
        StartRun();
        Jump(30);
        Assert.False(UI<UIPassedReward>().IsAppear);
        Assert.True(UI<UINewRecord>().IsAppear);
    }

    [Fact]
    public void Revive_WithAWatchedAdGoesOnFromTheMissedPlatform()
    {
        StartRun();
        Jump(2);
        Jump(1, false);
        Assert.True(UI<UIRevive>().IsAppear);
        Player.Wait(2f);
        // Two seconds after the miss, the revive countdown is expected to read 3.
        Assert.Equal("3", Text("UIRevive/TextTime"));
        Player.Run("click UIRevive OnBtnRevive");
        Assert.False(UI<UIRevive>().IsAppear);
        // Reviving puts the role on the missed platform, index 2. It lands within 1.1 s, taking
        // the step count to 3.
        Assert.Equal(Gm.mPlatforms[2].transform.localPosition.x, Gm.mRoleX);
        Player.Wait(1.1f);
        Assert.Equal(3, GameManager.mSteps);
    }

    /// <summary>
    /// Four ways to end without a revive: no ad ready, a failed ad, the countdown running out
    /// within 5 s, or Restart.
    /// </summary>
    [Theory]
    [InlineData("ads notready", "click UIRevive OnBtnRevive")]
    [InlineData("ads fail", "click UIRevive OnBtnRevive")]
    [InlineData("show", "wait 5")]
    [InlineData("show", "click UIRevive OnBtnRestart")]
    public void Revive_NotGivenEndsTheRunAndBanksTheScore(string ads, string command)
    {
        // A best score of 5 is set above the 2 steps the run reaches before the miss.
        Util.SetBestScore(5);
        StartRun();
        Jump(2);
        Jump(1, false);
        Player.Run(ads);
        Player.Run(command);
        Assert.False(UI<UIRevive>().IsAppear);
        Assert.True(UI<UIStart>().IsAppear);
        Assert.Empty(Gm.mPlatforms);
        // The 2 steps taken count toward the total score. The stack holds UIMain and UIStart
        // again, and a new start counts a second play from step 0.
        Assert.Equal(2, Util.GetTotalScore());
        Assert.Equal(2, XSingleton<UIManager>.Instance.UIStackCount);
        Player.Run("click UIStart OnBtnStart");
        Assert.Equal(0, GameManager.mSteps);
        Assert.Equal(2, Util.GetPlayTimes());
    }

    [Fact]
    public void GameHelper_SpeedOffsetsAndLevelRules()
    {
        // These statics persist across tests and are not reset by Setup, so the test sets each one
        // before it relies on it.
        GameManager.mSteps = 0;
        GameManager.mAutoJumpSteps = 0;
        Assert.Equal(0.5f, GameHelper.GetRoleSpeed(1), 4);
        Assert.Equal(0.5f, GameHelper.GetRoleSpeed(0), 4);
        Assert.Equal(0.25f, GameHelper.GetRoleSpeed(2), 4);
        GameManager.mSteps = 20;
        // At 20 steps, speed for argument 1 drops to 5/6 of 0.5. Auto-jump steps or 1000 steps
        // force the 0.25 floor. The x offset range widens from ±2 to ±3.
        Assert.Equal(5f / 6f * 0.5f, GameHelper.GetRoleSpeed(1), 4);
        GameManager.mAutoJumpSteps = 3;
        Assert.Equal(0.25f, GameHelper.GetRoleSpeed(1), 4);
        GameManager.mAutoJumpSteps = 0;
        Assert.Equal(-2f, GameHelper.GetXOffMin(), 4);
        Assert.Equal(2f, GameHelper.GetXOffMax(), 4);
        GameManager.mSteps = 1000;
        Assert.Equal(-3f, GameHelper.GetXOffMin(), 4);
        Assert.Equal(3f, GameHelper.GetXOffMax(), 4);
        Assert.Equal(0.25f, GameHelper.GetRoleSpeed(1), 4);

        Assert.Equal(1, GameHelper.ENDLESS_LEVEL);
        // ENDLESS_LEVEL is 1 after erased prefs. Level 3 gives 50 platforms.
        GameHelper.SetLevelEndless(3);
        Assert.Equal(50, GameHelper.GetNumberOfPlatform());
        GameHelper.CountOfStr = 0;
        Assert.Equal("棒极了", GameHelper.GetPerfectMessage());
    }

    [Fact]
    public void GameHelper_SpawnRules()
    {
        GameManager.mSteps = 0;
        GameManager.mDiamondCount = 0;
        GameManager.mSlowCount = 0;
        GameManager.mMovePlatformCount = 0;
        Platform.Index = 30;
        // With Platform.Index 30, each of 200 draws must put the next resize step in 35..39 and
        // spawn no diamond at step 0.
        for (int i = 0; i < 200; i++)
        {
            GameHelper.GetNextResizeStep();
            Assert.InRange(GameManager.mNextResizeItemStep, 35, 39);
            Assert.False(GameHelper.IsSpawnDiamond());
        }
        // A resize item spawns only at exactly that step.
        Assert.True(GameHelper.IsSpawnResize(GameManager.mNextResizeItemStep));
        Assert.False(GameHelper.IsSpawnResize(GameManager.mNextResizeItemStep + 1));
        GameManager.mSteps = 1000;
        // At 1000 steps a platform may move only when the resize step is not the current index.
        GameManager.mNextResizeItemStep = Platform.Index;
        Assert.False(GameHelper.IsMovingPlatform());
        GameManager.mNextResizeItemStep = Platform.Index + 1;
        Assert.True(GameHelper.IsMovingPlatform());
        Assert.True(GameHelper.IsSpawnDiamond());
        GameManager.mSteps = 99;
        Assert.False(GameHelper.IsSpawnSlowItem());
    }

    [Fact]
    public void Events_AListenerMayRemoveItselfWhileCalledAndTheUIStackResumesTheTop()
    {
        EventManager events = XSingleton<EventManager>.Instance;
        int calls = 0;
        Action<EventParams> once = null;
        // The first listener adds the sent 1 and removes itself during the send; the second adds
        // 10 per send. The total is 1 + 10 on the first send and 10 on the second, so 21. Removing
        // mid-send must not skip the other listener.
        once = p => { calls += p.Get<int>(0); events.RemoveListening(EventEnum.MonitorFPS, once); };
        events.AddListening(EventEnum.MonitorFPS, once);
        events.AddListening(EventEnum.MonitorFPS, p => calls += 10);
        EventParams parm = new EventParams();
        parm.Add(1);
        events.SendListening(EventEnum.MonitorFPS, parm);
        events.SendListening(EventEnum.MonitorFPS, parm);
        Assert.Equal(21, calls);

        UIManager ui = XSingleton<UIManager>.Instance;
        Assert.Same(UI<UIStart>(), ui.PeekUI());
        // UIMain and UIStart fill the stack, so showing UINewRecord makes 3. Hiding it must bring
        // UIStart back to the top.
        UI<UINewRecord>().Init(new object[] { 7 });
        UI<UINewRecord>().Appear();
        Assert.Equal(3, ui.UIStackCount);
        UI<UINewRecord>().DisAppear();
        Assert.Same(UI<UIStart>(), ui.PeekUI());
    }
}
