/*
 * Drives the main menu scene through clicks and presses: lock icons read from saved LVn keys, the
 * gun menu with its prices and the MoneyNotEnough notice, the two-second loading panel before the
 * level scene, and quitting. Each test loads MainMenu through Play.Start, writes the PlayerPrefs
 * it needs before the first step, and checks active objects, the MyMoney digits, saved values and
 * the output log. The last test repeats the flow on a touch platform, where a press only shows the
 * pressed sprite and the release acts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static MyMoneyController Money() { return Play.Find("MyMoney").GetComponent<MyMoneyController>(); }

    [Fact]
    public void LevelMenuShowsSavedUnlocksAndTakesTheHighestUnlockedLevel()
    {
        Play.Start("MainMenu");
        PlayerPrefs.SetInt("LV3", 1);
        // LV3 is unlocked and LV5 saved as locked; LV1 needs no key.
        PlayerPrefs.SetInt("LV5", 0);
        PlayerPrefs.SetString("GunType", "longgun");
        EngineHost.Step();
        // Only the lock icons of levels 1 and 3 are hidden. CurrentLevel becomes LV3, the highest
        // unlocked, and GunType returns to shortgun whatever was saved.
        Assert.Equal(new[] { false, true, false, true, true, true }, Enumerable.Range(1, 6).Select(i => Play.Active("LockLevel" + i)));
        Assert.Equal("LV3", PlayerPrefs.GetString("CurrentLevel", ""));
        Assert.Equal("shortgun", PlayerPrefs.GetString("GunType", ""));
        Assert.True(Play.Active("Frame1") && !Play.Active("GunMenu"));
    }

    [Fact]
    public void ALockedFrameDoesNothingAndAnUnlockedOneOpensTheGunMenuWithTheCappedBalance()
    {
        Play.Start("MainMenu");
        PlayerPrefs.SetInt("LV2", 1);
        PlayerPrefs.SetInt("TotalMoney", 123456);
        EngineHost.Step();
        Play.Click("Frame3");
        Assert.True(Play.Active("LevelMenu"));
        // Frame3 is locked, since only LV2 is saved, so the click keeps the level menu up and
        // plays no click sound.
        Assert.DoesNotContain("sound: click", Play.Log);
        Play.Click("Frame1");
        Assert.Equal("LV1", PlayerPrefs.GetString("CurrentLevel", ""));
        Assert.True(Play.Active("GunMenu") && !Play.Active("LevelMenu"));
        Assert.Equal("99999", Play.Digits(Money()));
        // The display is capped at 99999, while the saved 123456 is left unchanged.
        Assert.Equal(123456, PlayerPrefs.GetInt("TotalMoney", 0));
    }

    [Fact]
    public void BtnNextOpensTheGunMenuForTheCurrentLevel()
    {
        Play.Start("MainMenu");
        PlayerPrefs.SetInt("LV2", 1);
        PlayerPrefs.SetInt("TotalMoney", 950);
        EngineHost.Step();
        Play.Click("BtnNext");
        Assert.True(Play.Active("GunMenu"));
        // 950 shows with two hidden slots out of five.
        Assert.Equal("__950", Play.Digits(Money()));
        // BtnNext takes the highest unlocked level, here LV2.
        Assert.Equal("LV2", PlayerPrefs.GetString("CurrentLevel", ""));
    }

    static void OpenGunMenu(int coins)
    {
        Play.Start("MainMenu");
        PlayerPrefs.SetInt("TotalMoney", coins);
        EngineHost.Step();
        Play.Click("BtnNext");
    }

    [Theory]
    [InlineData(2, 9000)]
    [InlineData(3, 49000)]
    [InlineData(4, 65000)]
    [InlineData(5, 79000)]
    [InlineData(6, 94000)]
    public void ABoughtGunCostsItsPriceAndTooFewCoinsShowMoneyNotEnoughForTwoSeconds(int gun, int price)
    {
        // One coin short: the notice shows, the gun menu stays and nothing is spent, and it hides
        // within 2 seconds.
        OpenGunMenu(price - 1);
        Play.Click("Gun" + gun);
        Assert.True(Play.Active("MoneyNotEnough") && Play.Active("GunMenu"));
        Assert.Equal(price - 1, PlayerPrefs.GetInt("TotalMoney", 0));
        Assert.Equal("shortgun", PlayerPrefs.GetString("GunType", ""));
        EngineHost.Run(2);
        Assert.False(Play.Active("MoneyNotEnough"));

        OpenGunMenu(price + 500);
        Play.Click("Gun" + gun);
        Assert.Equal(500, PlayerPrefs.GetInt("TotalMoney", 0));
        // price + 500 leaves exactly 500, and each bought gun from Gun2 to Gun6 saves longgun.
        Assert.Equal("longgun", PlayerPrefs.GetString("GunType", ""));
        Assert.True(Play.Active("LoadingGame") && !Play.Active("GunMenu"));
        EngineHost.Run(2);
        // With no LVn key saved, CurrentLevel is LV1, so GamePlay loads.
        Assert.Equal("scene: GamePlay", Play.Log.Last());
    }

    [Fact]
    public void Gun1IsFreeAndLoadsTheLevel()
    {
        OpenGunMenu(0);
        Play.Click("Gun1");
        Assert.Equal("shortgun", PlayerPrefs.GetString("GunType", ""));
        Assert.True(Play.Active("LoadingGame"));
        EngineHost.Run(2);
        Assert.Equal("scene: GamePlay", Play.Log.Last());
    }

    [Fact]
    public void BtnPlayShowsTheLoadingPanelForTwoSecondsThenLoadsTheCurrentLevel()
    {
        Play.Start("MainMenu");
        PlayerPrefs.SetInt("LV2", 1);
        EngineHost.Step();
        Play.Click("BtnNext");
        Play.Click("BtnPlay");
        Assert.True(Play.Active("LoadingGame"));
        EngineHost.Run(1.9f);
        Assert.DoesNotContain(Play.Log, line => line.StartsWith("scene: GamePlay"));
        EngineHost.Run(0.2f);
        // Nothing has loaded at 1.9 seconds; by 2.1 seconds GamePlayLV2 has loaded, since LV2 is
        // unlocked.
        Assert.Equal("scene: GamePlayLV2", Play.Log.Last());
    }

    [Theory]
    [MemberData(nameof(Play.SceneOfEachLevel), MemberType = typeof(Play))]
    public void PlayGameLoadsTheSceneOfCurrentLevel(string level, string scene)
    {
        Play.Start("MainMenu");
        EngineHost.Step();
        PlayerPrefs.SetString("CurrentLevel", level);
        Play.Find("MainMenu").GetComponent<MainMenuController>().PlayGame();
        EngineHost.Step();
        // A level without a scene, such as LV0, leaves MainMenu as the last scene.
        Assert.Equal(scene ?? "MainMenu", Play.LastScene());
    }

    [Fact]
    public void BtnExitQuits()
    {
        Play.Start("MainMenu");
        EngineHost.Step();
        Play.Click("BtnExit");
        Assert.True(EngineHost.HasQuit);
        Assert.Equal("quit", Play.Log.Last());
    }

    [Fact]
    public void OnTouchPlatformsAPressShowsThePressedButtonAndTheReleaseActs()
    {
        Play.Start("MainMenu", RuntimePlatform.Android);
        EngineHost.Step();
        MainMenuController menu = Play.Find("MainMenu").GetComponent<MainMenuController>();
        Vector2 locked = Play.At("Frame2"), next = Play.At("BtnNext");
        EngineHost.Click(locked.x, locked.y);
        // A tap on the locked Frame2 adds nothing after the log's first line.
        Assert.Empty(Play.Log.Skip(1));
        EngineHost.Press(next.x, next.y);
        EngineHost.Step();
        Assert.Equal("btnNextPressed", Play.Shows("BtnNext"));
        Assert.Equal("sound: click", Play.Log.Last());
        Assert.True(Play.Active("LevelMenu"));
        EngineHost.Release();
        EngineHost.Step();
        Assert.True(Play.Active("GunMenu"));
        // After the release the button is back on its normal sprite; its renderer is cast to reach
        // that sprite.
        Assert.Equal("btnNext", ((SpriteRenderer)menu.BtnNext.renderer).sprite.name);
    }
}
