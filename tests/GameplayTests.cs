/*
 * Drives the gameplay scene through Host commands and reads its text output or the PlayerPrefs
 * values. Play sets the unlocked level and the level to load, then loads gameplay 1, the same
 * state a level button leaves. The tests cover the level start, winning with payouts and unlocks,
 * death and revive, the in-game buttons, the tutorial, aiming, auto fire and the bullet count.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>Loads the gameplay scene at a level, as the level buttons do.</summary>
    internal static string Play(int level)
    {
        // The prefs are set after the menu starts and before the load, so the gameplay scene reads
        // them when it is built.
        Host.Start("mainmenu");
        PlayerPrefs.SetInt(PP.UnlockedLevelPrefs, level);
        PlayerPrefs.SetInt(PP.LevelToLoadPrefs, level);
        return Host.Load("gameplay 1");
    }

    [Fact]
    public void LevelOneStartsFromTheMenuInTheCutsceneScene()
    {
        Host.Start("mainmenu");
        Host.Run("click mplay");
        Host.Run("click play");
        string level = Host.Run("click 1");
        Assert.Contains("== Cutscene", level);
        Assert.Contains("LevelText: 这个丛林以濒临灭绝的恐龙", level);
        Assert.Contains("Interstitial ad shown", level);
        Assert.Contains("buttons: messagehide fire pause torch pause1\n", level);
        Assert.NotNull(GameObject.Find("Level1(Clone)"));
        Assert.Equal(GameObject.Find("PlayerPOS").transform.position, GameObject.Find("FPS Player").transform.position);
        Assert.Equal("爆头", GameObject.Find("CF2-Canvas").transform.Find("WinPanel/headshot").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Pointer.autocheck);
        // Loading gameplay 1 directly keeps the level to load at 1.
        Host.Start("gameplay 1");
        Assert.Equal(1, PlayerPrefs.GetInt(PP.LevelToLoadPrefs));
        Assert.NotNull(GameObject.Find("Level1(Clone)"));
    }

    [Fact]
    public void KillTargetWinsPaysAndUnlocksOnlyFromTheNewestLevel()
    {
        Play(3);
        // Dino1's 100 hit points take two shots, and dino2 dies to one head shot; the win panel
        // appears only after the wait.
        Host.Run("aim dino1");
        Host.Run("shoot");
        Host.Run("shoot");
        Host.Run("aim dino2");
        Assert.DoesNotContain("WinPanel", Host.Run("shoot head"));
        string win = Host.Run("wait 2");
        Assert.Contains("time scale 0", win);
        Assert.Contains("WinPanel/kills: 2\nCF2-Canvas/WinPanel/killcash: 200\n", win);
        Assert.Contains("WinPanel/headshots: 1\nCF2-Canvas/WinPanel/headshotcash: 50\nCF2-Canvas/WinPanel/cash: 250\n", win);
        Assert.Equal(250, PlayerPrefs.GetInt(PP.CashPrefs));
        Assert.Equal(4, PlayerPrefs.GetInt(PP.UnlockedLevelPrefs));
        // Replaying the older level 2 pays 150 (100 for one kill plus 50 for a headshot), taking
        // cash from 250 to 400, and leaves unlocked at 4.
        PlayerPrefs.SetInt(PP.LevelToLoadPrefs, 2);
        // Set back by hand, since the win left the time scale at 0.
        Time.timeScale = 1;
        Host.Load("gameplay 1");
        Host.Run("aim dino1");
        Host.Run("shoot head");
        Host.Run("wait 2");
        Assert.Equal(400, PlayerPrefs.GetInt(PP.CashPrefs));
        Assert.Equal(4, PlayerPrefs.GetInt(PP.UnlockedLevelPrefs));
    }

    [Fact]
    public void DeathShowsTheLosePanelAndTheRewardedVideoRevives()
    {
        Play(2);
        // 60 plus 40 damage uses up FPSPlayer's 100 hit points.
        Host.Run("hurt 60");
        Assert.DoesNotContain("LosePanel", Host.Run("hurt 40"));
        string lose = Host.Run("wait 2");
        Assert.Contains("LosePanel/Text: You died", lose);
        Assert.Contains("time scale 0", lose);
        // The Android stub reports the watched video back to the object named GC.
        string revived = Host.Run("send GC playUnityRewardedVideo");
        Assert.Contains("Rewarded video watched", revived);
        Assert.Contains("FPS Player: health 100\n", revived);
        Assert.DoesNotContain("LosePanel", revived);
        Assert.Contains("time scale 1", revived);
    }

    [Fact]
    public void InGameButtonsPauseReloadAndMoveOn()
    {
        Play(15);
        string paused = Host.Run("click pause");
        Assert.Contains("time scale 0, volume 0", paused);
        Assert.Contains("time scale 1, volume 1", Host.Run("click resume"));
        Assert.Contains("HeadTorch: light off", Host.Run("click torch"));
        Assert.Contains("buttons: resume1", Host.Run("click pause1"));
        Assert.DoesNotContain("resume1", Host.Run("click resume1"));
        Host.Run("click pause");
        string replay = Host.Run("click replay");
        Assert.Contains("Loading/Text: 正在加载...", replay);
        Assert.Contains("LevelText: 即将通关", replay);
        Host.Run("click messagehide");
        Host.Run("hurt 100");
        Host.Run("wait 2");
        Assert.Contains("LevelText: 即将通关", Host.Run("click fnext"));
        // Called directly so the win panel shows without killing level 15's boss.
        GameObject.Find("GC").GetComponent<GameController>().ShowGameWinDialogue();
        Host.Run("wait 2");
        // Next from level 15 brings back the text seen on level 1.
        Assert.Contains("LevelText: 这个丛林以濒临灭绝的恐龙", Host.Run("click cnext"));
        Host.Run("click pause");
        Assert.Contains("== mainmenu", Host.Run("click mainmenu"));
    }

    [Fact]
    public void TutorialPausesOnLevelOneOnlyAndMessageHides()
    {
        Play(2);
        // On level 2 the hideBanner message does not pause, while on level 1 it shows the tutorial
        // and sets the time scale to 0.
        Assert.Contains("time scale 1", Host.Run("send GC hideBanner"));
        Assert.DoesNotContain("Message", Host.Run("click messagehide"));
        Play(1);
        string tutorial = Host.Run("send GC hideBanner");
        Assert.Contains("time scale 0", tutorial);
        Assert.Contains("CF2-Canvas/Tutorial/Text", tutorial);
        Assert.Contains("time scale 1", Host.Run("click hideTutorial"));
    }

    [Fact]
    public void AimTurnsRedOnFleshAndAutoFireFollowsTheWeapon()
    {
        Play(3);
        const string red = "Aim: image RGBA(1.000, 0.000, 0.000, 1.000)";
        Assert.Contains(red, Host.Run("aim dino2"));
        Assert.False(WeaponBehavior.autoFire);
        Assert.DoesNotContain(red, Host.Run("aim PlayerPOS"));
        Host.Run("send GC AutoShooting");
        Assert.Contains("autoFire", Host.Run("aim dino2"));
        // After switching to weapon 10, and then to melee weapon 1, the test expects no autoFire
        // output; melee also shows no aim colour.
        Host.Run("weapon 10");
        Assert.DoesNotContain("autoFire", Host.Run("wait 0.02"));
        Host.Run("weapon 1");
        string melee = Host.Run("wait 0.02");
        Assert.DoesNotContain("autoFire", melee);
        Assert.DoesNotContain("Aim:", melee);
        Assert.Contains("autoFire", Host.Run("aim dino1"));
        string ally = Host.Run("aim GoodWolf");
        Assert.DoesNotContain("autoFire", ally);
        Assert.DoesNotContain(red, ally);
    }

    [Fact]
    public void BulletTextFollowsTheShots()
    {
        Play(1);
        Assert.Contains("CF2-Canvas/bullets: 29\n", Host.Run("shoot"));
    }

    [Fact]
    public void EnteringTheTutorialZoneSendsItsMessage()
    {
        Play(1);
        Assert.Contains("CF2-Canvas/Tutorial/Text", Host.Run("enter tutorial"));
    }
}
