/*
 * Drives the main menu through Host clicks and checks its text output, PlayerPrefs and statics.
 * Every test starts from a fresh mainmenu scene, and most open it with mplay. The tests cover the
 * splash delay, moving between panels, the sound and music settings, level unlocking, buying and
 * equipping a gun, free cash and the privacy button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts on a freshly loaded menu.
    /// </summary>
    public MenuTests()
    {
        Host.Start("mainmenu");
    }

    [Fact]
    public void SplashLoadsTheMainMenuAfterTwoSeconds()
    {
        Host.Start("splash");
        // At 1.9 seconds the splash still shows; the next 0.1 seconds reach 2.
        Assert.StartsWith("== splash", Host.Run("wait 1.9"));
        Assert.Contains("== mainmenu", Host.Run("wait 0.1"));
    }

    [Fact]
    public void MenuButtonsMoveBetweenThePanels()
    {
        const string mainMenu = "buttons: play store settings freecash exit privacy\n";
        Assert.Contains("Canvas/cash: 0\n", Host.Run("click mplay"));
        Assert.Contains("正在加载...", GameObject.Find("Canvas").transform.Find("Loading/Text").GetComponent<Text>().text);
        string levels = Host.Run("click play");
        Assert.Contains("Interstitial ad shown", levels);
        Assert.Contains("buttons: 1 levelback\n", levels);
        Assert.Contains(mainMenu, Host.Run("click levelback"));
        Assert.Contains("Canvas/settings/Dialogue/Text (1): 音效\n", Host.Run("click settings"));
        Assert.Contains(mainMenu, Host.Run("click settingsclose"));
        Host.Run("click store");
        Assert.Contains("buttons: 1 levelback\n", Host.Run("click storenext"));
        Host.Run("click levelback");
        Host.Run("click store");
        Assert.Contains(mainMenu, Host.Run("click storeback"));
        Assert.Contains("exityes exitno\n", Host.Run("click exit"));
        Assert.Contains(mainMenu, Host.Run("click exitno"));
        Host.Run("click exit");
        Assert.Contains("App closed", Host.Run("click exityes"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SoundAndMusicSettingsAreStoredAndShown()
    {
        Host.Run("click mplay");
        Assert.Contains("Sound: ButtonClick", Host.Run("click settings"));
        Assert.Contains("buttons: soundoff musicon settingsclose\n", Host.Run("click soundon"));
        Assert.DoesNotContain("Sound: ButtonClick", Host.Run("click musicon"));
        // Reloading shows that the settings outlast the scene.
        string menu = Host.Load("mainmenu");
        Assert.Contains("Music: muted\n", menu);
        Host.Run("click mplay");
        Assert.Contains("buttons: soundoff musicoff settingsclose\n", Host.Run("click settings"));
        Host.Run("click soundoff");
        Assert.Contains("Sound: ButtonClick", Host.Run("click musicoff"));
        Assert.DoesNotContain("muted", Host.Load("mainmenu"));
    }

    [Fact]
    public void OnlyUnlockedLevelsAnswerAndShowTheirLoadingScreen()
    {
        Host.Run("click mplay");
        Host.Run("click play");
        Assert.Throws<ArgumentException>(() => Host.Run("click 2"));
        // The menu is reloaded so the level buttons pick up the new unlock count.
        PlayerPrefs.SetInt(PP.UnlockedLevelPrefs, 8);
        Host.Load("mainmenu");
        Host.Run("click mplay");
        string levels = Host.Run("click play");
        Assert.Contains("buttons: 1 2 3 4 5 6 7 8 levelback\n", levels);
        Assert.Contains("Levels/8/Text: 8\n", levels);
        Assert.Contains("Levels/9/Lock: locked\n", levels);
        string loading = Host.Run("click 8");
        Assert.Contains("Canvas/Loading2/Text", loading);
        Assert.Contains("== gameplay 1", loading);
        Assert.Contains("LevelText: 这个丛林以濒临灭绝的恐龙和其他动物而闻名。 找到安全的方向，从动物攻击中 生存提示", loading);
        Assert.Equal(8, PlayerPrefs.GetInt(PP.LevelToLoadPrefs));
    }

    [Fact]
    public void StoreSellsAGunForItsPriceAndEquipsIt()
    {
        Host.Run("click mplay");
        Host.Run("click store");
        // With no cash, gun 2 shows as locked at 500 and cannot be bought; with 600 the purchase
        // leaves 100.
        string gun = Host.Run("click 2");
        Assert.Contains("Canvas/store/properties2", gun);
        Assert.Contains("Canvas/store/lock: locked\nCanvas/store/price: 500\n", gun);
        Assert.Contains("message: Not Enough Cash", Host.Run("click buy"));
        PlayerPrefs.SetInt(PP.CashPrefs, 600);
        string bought = Host.Run("click buy");
        Assert.Contains("Canvas/cash: 100\n", bought);
        Assert.Contains("message: Successfully Purchased", bought);
        // Buying gun 2 stores its unlock under index 1, its number minus one.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockWeaponNo1"));
        Host.Run("click 1");
        Assert.Contains("price: Purchased", Host.Run("click 2"));
        Assert.Contains("message: Weapon Equipped", Host.Run("click gunequip"));
        Assert.Equal(2, mainmenucontroller.finalSelectedGun);
    }

    [Fact]
    public void FreeCashAddsFiftyOnceTheVideoIsWatched()
    {
        Host.Run("click mplay");
        // The Android stub reports the video watched, which adds 50 to the cash.
        string watched = Host.Run("click freecash");
        Assert.Contains("Rewarded video watched", watched);
        Assert.Contains("Canvas/cash: 50\n", watched);
    }

    [Fact]
    public void PrivacyPolicyOpensItsAddress()
    {
        Host.Run("click mplay");
        Assert.Contains("Opening https://docs.example/privacy-policy", Host.Run("click privacy"));
    }
}
