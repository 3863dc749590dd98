/*
 * Plays whole rounds of the gameplay scenes through Play and EngineHost by pressing and releasing
 * screen points and stepping frames. It then checks what MainGameController, the enemies, the HUD
 * digit displays, saved PlayerPrefs and the output log show. Most tests begin with StartLevel,
 * which loads a scene, writes the gun choice before the first frame and steps once. RunUntil and
 * StandingEnemy wait on game state, counting 30 steps as a second. Game reads the controller's
 * static instance, so it always refers to the scene loaded last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static MainGameController Game { get { return MainGameController.instance; } }

    static void StartLevel(string scene = "GamePlay", string gun = "shortgun", RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Play.Start(scene, platform);
        PlayerPrefs.SetString("GunType", gun);
        // The gun choice goes into PlayerPrefs before this first frame; the opening test shows the
        // round then starts with that gun.
        EngineHost.Step();
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        // With 30 steps a second, 20 seconds allows up to 600 steps. The loop stops as soon as
        // done holds, and done is checked once more so a condition met on the last step still
        // counts.
        for (int n = 0; n < seconds * 30 && !done(); n++) EngineHost.Step();
        return done();
    }

    /// <summary>
    /// A flag that was never set reads false, since Animator.GetBool returns true only for a stored
    /// true.
    /// </summary>
    static bool Flag(EnemyController e, string flag) { return e.GetComponent<Animator>().GetBool(flag); }

    /// <summary>The first live enemy standing at its checkpoint, once the gun is loaded.</summary>
    static EnemyController StandingEnemy()
    {
        // Standing means alive and with neither bRun nor bDead set; Die alone is not enough,
        // because a dying enemy has bDead before Die.
        Func<EnemyController> standing = () => Game.terrorist.FirstOrDefault(e => !e.Die && !Flag(e, "bRun") && !Flag(e, "bDead"));
        // It also waits for Game.Bullet above zero so the caller's shot can fire; if 20 seconds
        // pass without both, the assertion fails.
        Assert.True(RunUntil(() => standing() != null && Game.Bullet > 0, 20));
        return standing();
    }

    static void Lose()
    {
        Game.PlayerHealth = 0;
        // One second at zero health is enough for the end menu to appear, which the callers then
        // click.
        EngineHost.Run(1);
    }

    [Fact]
    public void ARoundStartsWithTheChosenGunTheCrosshairAFullReloadTheHudAndAnAdRequest()
    {
        StartLevel("GamePlayLV3", "longgun");
        Assert.True(Play.Active("LongGun") && Play.Active("LongGunGUI") && Play.Active("CrossEnemy"));
        Assert.False(Play.Active("ShortGun") || Play.Active("ShortGunGUI"));
        // The gun opens on its first reload frame; 2.5 seconds later the magazine holds 20 and
        // four gunReload sounds have played.
        Assert.Equal("longGunReload0", Play.Shows("LongGun"));
        EngineHost.Run(2.5f);
        Assert.Equal(20, Game.Bullet);
        Assert.Equal("longGun", Play.Shows("LongGun"));
        // Substring(16) strips "sound: gunReload" (7 + 9 characters), leaving only the sound's
        // number.
        Assert.Equal(new[] { "1", "2", "3", "4" }, Play.Log.Where(l => l.StartsWith("sound: gunReload")).Select(l => l.Substring(16)));
        Assert.Equal("20", Play.Digits(Game.BulletUI));
        // The enemy counter has three slots, so 40 shows with its leftmost slot hidden.
        Assert.Equal("_40", Play.Digits(Game.EnemyUI));
        Assert.Equal("100", Play.Digits(Game.HealthUI));
        // interstitial is private, so reflection reads it to check that an ad was requested and
        // has loaded.
        object ad = typeof(MainGameController).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        Assert.True(((InterstitialAd)ad).IsLoaded());
    }

    [Fact]
    public void EveryThreeSecondsADeadEnemyComesInWalksToItsCheckpointAndFires()
    {
        StartLevel();
        // No enemy is alive before 3 seconds; 0.2 seconds more passes the first spawn, after which
        // exactly one is alive and running.
        EngineHost.Run(2.9f);
        Assert.All(Game.terrorist, e => Assert.True(e.Die));
        EngineHost.Run(0.2f);
        EnemyController first = Game.terrorist.Single(e => !e.Die);
        Assert.True(first.gameObject.activeSelf && Flag(first, "bRun"));
        List<int> health = new List<int> { Game.playerHealth };
        bool blood = false;
        List<float> walk = new List<float>();
        // 6.4 seconds of steps, sampling the walker's x and each change of player health, enough
        // for two more spawns so that three end up alive.
        for (int n = 0; n < 30 * 6.4f; n++)
        {
            EngineHost.Step();
            walk.Add(first.transform.position.x);
            if (health.Last() != Game.playerHealth) health.Add(Game.playerHealth);
            blood |= Play.Active("BloodLeft");
        }
        Assert.Equal(3, Game.terrorist.Count(e => !e.Die));
        Assert.False(Flag(first, "bRun"));
        // Equal x gains over the first and second 30-step seconds mean the walk runs at a constant
        // speed.
        Assert.Equal(walk[30] - walk[0], walk[60] - walk[30], 3);
        // Checkpoints are numbered from 1 in the same order as the terrorist list and carry the
        // CheckPoint tag.
        Transform checkPoint = Play.Find("CheckPoint" + (Game.terrorist.IndexOf(first) + 1), "CheckPoint").transform;
        Assert.InRange(Math.Abs(first.transform.position.x - checkPoint.position.x), 0, 0.7);
        Assert.True(health.Count > 2);
        // Each recorded drop in health lies between 2 and 5, and more than one drop must occur.
        Assert.All(health.Zip(health.Skip(1), (a, b) => a - b), d => Assert.InRange(d, 2, 5));
        Assert.True(blood);
        Assert.Contains("sound: enemyShot", Play.Log);
        Assert.Contains(Play.Log, l => l.StartsWith("sound: radio"));
    }

    [Theory]
    [InlineData(0.5f, "BloodTop")]
    [InlineData(0.2f, "BloodRight")]
    [InlineData(0.8f, "BloodLeft")]
    public void TheBloodOverlaySideFollowsTheGunAndClearsAfterAFifthOfASecond(float x, string overlay)
    {
        string[] overlays = { "BloodTop", "BloodRight", "BloodLeft" };
        StartLevel();
        // x is in viewport fractions like the other HUD positions; the cases map a gun at 0.2 to
        // BloodRight and one at 0.8 to BloodLeft.
        GunController.instance.transform.position = new Vector3(x, 0.6f, 12);
        GunController.instance.ShowBlood(true);
        // Exactly one overlay is active right after ShowBlood.
        Assert.Equal(new[] { overlay }, overlays.Where(Play.Active));
        EngineHost.Run(0.2f);
        Assert.DoesNotContain(overlays, Play.Active);
    }

    [Fact]
    public void AShotSpendsABulletAndFiveBodyHitsOrOneHeadHitKillAndPay()
    {
        StartLevel();
        EnemyController e = StandingEnemy();
        Vector2 body = Play.At(e.name, "EnemyBody");
        EngineHost.Press(body.x, body.y);
        // While the pointer is still down, the gun and crosshair show their shot frames and the
        // shot sound is the latest log line; damage and ammo are checked only after the release
        // step.
        EngineHost.Step();
        Assert.Equal("shortGunShoot", Play.Shows("ShortGun"));
        Assert.Equal("crossShot1", Play.Shows("CrossEnemy"));
        Assert.Equal("sound: shortGunShot", Play.Log.Last());
        EngineHost.Release();
        EngineHost.Step();
        // One body hit leaves 80 life, so each of the five body hits takes 20.
        Assert.Equal(80, e.life);
        Assert.Equal(19, Game.Bullet);
        for (int i = 0; i < 4; i++) Play.Click(e.name, "EnemyBody");
        // A body kill pays 100 and does not count as a headshot.
        Assert.Equal(new[] { 1, 100, 0 }, new[] { Game.CountEnemyDie, Game.Money, Game.HeadShot });
        Assert.Equal("+100", Play.Shows(e.name + "Text"));
        Assert.True(Flag(e, "bDead"));
        Play.Click(e.name, "EnemyHead");
        Play.Click(e.name, "EnemyBody");
        // Hits on an enemy already dead change no count, no money and no headshot.
        Assert.Equal(new[] { 1, 100, 0 }, new[] { Game.CountEnemyDie, Game.Money, Game.HeadShot });
        EngineHost.Run(2.5f);
        // 2.5 seconds after death the enemy has Die set and its object is inactive.
        Assert.True(e.Die && !e.gameObject.activeSelf);

        EnemyController next = StandingEnemy();
        Play.Click(next.name, "EnemyHead");
        // A head kill pays 200, taking money from 100 to 300, and counts one headshot.
        Assert.Equal(new[] { 2, 300, 1 }, new[] { Game.CountEnemyDie, Game.Money, Game.HeadShot });
        Assert.Equal("+200", Play.Shows(next.name + "Text"));
        // Eight shots fired, 1 + 4 body, 2 on the corpse and 1 head, leave 20 - 8 = 12.
        Assert.Equal(12, Game.Bullet);
    }

    [Fact]
    public void AnEmptyGunReloadsToTwentyOnTheNextPressOnly()
    {
        StartLevel();
        EngineHost.Run(2.5f);
        // Each click at this point near the top of the screen spends one bullet, and 20 clicks
        // empty the gun.
        for (int i = 0; i < 20; i++) EngineHost.Click(400, 470);
        Assert.Equal(0, Game.Bullet);
        EngineHost.Run(2.5f);
        // An empty gun does not reload on its own; waiting still shows 0.
        Assert.Equal(0, Game.Bullet);
        EngineHost.Press(400, 470);
        EngineHost.Run(0.5f);
        EngineHost.Release();
        EngineHost.Run(2);
        Assert.Equal(20, Game.Bullet);
        // The next press starts the reload, so gunReload1 has sounded twice: once for the opening
        // reload and once now.
        Assert.Equal(2, Play.Log.Count(l => l == "sound: gunReload1"));
    }

    [Theory]
    [InlineData("shortgun", "ShortGun", 0.2f, 0.55f, 0.73f)]
    [InlineData("longgun", "LongGun", 0.08f, 100f / 480, 0.7f)]
    public void GunAndCrosshairFollowThePointerWithinTheirBands(string type, string gun, float dx, float low, float high)
    {
        StartLevel("GamePlay", type);
        Transform g = Play.Find(gun).transform, cross = Play.Find("CrossEnemy").transform;
        // A press at (400, 0), bottom centre of the 800x480 screen, puts the crosshair at x
        // 400/800 = 0.5, the gun dx to its right, and the gun's y at the low end of its band.
        EngineHost.Press(400, 0);
        EngineHost.Step();
        Assert.Equal(new[] { 0.5f + dx, low, 0.5f, 0.09f }, new[] { g.position.x, g.position.y, cross.position.x, cross.position.y }, new Near());
        EngineHost.Release();
        EngineHost.Step();
        // At (80, 470) the crosshair's x is 80/800 = 0.1, but its y stays at 0.94 although 470/480
        // is about 0.98, and at the bottom it was 0.09, not 0; both are kept within a band.
        EngineHost.Press(80, 470);
        EngineHost.Step();
        Assert.Equal(new[] { 0.1f + dx, high, 0.1f, 0.94f }, new[] { g.position.x, g.position.y, cross.position.x, cross.position.y }, new Near());
    }

    class Near : IEqualityComparer<float>
    {
        /// <summary>
        /// Floats within 1e-4 count as equal; GetHashCode returns one constant, so it can never
        /// contradict that tolerant Equals.
        /// </summary>
        public bool Equals(float a, float b) { return Math.Abs(a - b) < 1e-4; }
        public int GetHashCode(float a) { return 0; }
    }

    [Fact]
    public void AtZeroHealthTheRoundEndsWithTheResultsTheSavedMoneyAndTheAd()
    {
        StartLevel();
        PlayerPrefs.SetInt("TotalMoney", 1000);
        // These saved values are written after the first frame; ending the round resets
        // CurrentLevel to LV1 and adds the round's pay.
        PlayerPrefs.SetString("CurrentLevel", "LV4");
        Play.Click(StandingEnemy().name, "EnemyHead");
        Assert.True(RunUntil(() => Game.GameOver, 120));
        EngineHost.Step();
        Assert.True(Play.Active("GameOverMenu"));
        Assert.DoesNotContain(new[] { "EnemyConsole", "UpperAnchor", "LowwerAnchor", "ShortGun", "CrossEnemy" }, Play.Active);
        Assert.Equal(new[] { "___0", "___1", "___1" }, new[] { Game.hpValue, Game.enemyKillValue, Game.headShotValue }.Select(Play.Digits));
        // 1000 saved plus 200 for the head kill gives 1200.
        Assert.Equal(1200, PlayerPrefs.GetInt("TotalMoney", 0));
        Assert.Equal("LV1", PlayerPrefs.GetString("CurrentLevel", ""));
        Assert.Contains("ad: interstitial shown", Play.Log);
        EngineHost.Run(1.5f);
        // After 1.5 seconds the bonus display has counted up to the round's 200.
        Assert.Equal("_200", Play.Digits(Game.bonusCashValue));
        Assert.Equal("sound: terWin", Play.Log.Last());
    }

    [Fact]
    public void HealthIsClampedAtZeroAndEndsTheRoundOnce()
    {
        StartLevel();
        Game.Money = 300;
        // 100 - 150 would go below zero, but the setter leaves 0.
        Game.PlayerHealth = Game.PlayerHealth - 150;
        Assert.Equal(0, Game.playerHealth);
        EngineHost.Run(3);
        Assert.True(Game.GameOver);
        Assert.Equal(300, PlayerPrefs.GetInt("TotalMoney", 0));
        // The money is saved once and the ad shown once, although health stays at zero for 3
        // seconds.
        Assert.Single(Play.Log, "ad: interstitial shown");
    }

    [Theory]
    [InlineData(0, "___0")]
    [InlineData(500, "___0 _100 _200 _300 _400 _500")]
    [InlineData(2500, "___0 1100 2100 2200 2300 2400 2500")]
    public void TheCashBonusCountsUpInStepsChosenByWhatRemains(int money, string shown)
    {
        StartLevel();
        Game.Money = money;
        Game.PlayerHealth = 0;
        List<string> seen = new List<string>();
        // 90 steps are three seconds; a value is recorded only when it differs from the one
        // before, so the string lists the distinct counts in order. For 2500 the first two changes
        // add 1100 and 1000, then each adds 100.
        for (int n = 0; n < 90; n++)
        {
            EngineHost.Step();
            string now = Play.Active("GameOverMenu") ? Play.Digits(Game.bonusCashValue) : null;
            if (now != null && (seen.Count == 0 || seen.Last() != now)) seen.Add(now);
        }
        Assert.Equal(shown, string.Join(" ", seen));
    }

    [Fact]
    public void ReachingTheTargetShowsTheBannerThenTheEndMenuAndUnlocksTheNextLevel()
    {
        Play.Start("GamePlay");
        // The target is set through the controller found by name, before any frame runs, so a
        // single kill completes the round.
        Play.Find("GameController").GetComponent<MainGameController>().EnemyTarget = 1;
        EngineHost.Step();
        Play.Click(StandingEnemy().name, "EnemyHead");
        EngineHost.Run(0.1f);
        Assert.True(Game.GameComplete && Play.Active("GameComplete") && !Play.Active("CrossEnemy"));
        // Substring(1) skips the counter's leftmost slot; the other two show a hidden slot and 0.
        Assert.Equal("_0", Play.Digits(Game.EnemyUI).Substring(1));
        EngineHost.Run(2.5f);
        Assert.False(Play.Active("GameComplete"));
        Assert.True(Play.Active("GameOverMenu"));
        Assert.Equal(1, PlayerPrefs.GetInt("LV2", 0));
        // Finishing LV1 unlocks LV2 and saves the head kill's 200.
        Assert.Equal(200, PlayerPrefs.GetInt("TotalMoney", 0));
        Assert.Contains("sound: ctWin", Play.Log);
    }

    [Theory]
    [InlineData("GamePlay", "LV1", "LV2")]
    [InlineData("GamePlayLV2", "LV2", "LV3")]
    [InlineData("GamePlayLV3", "LV3", "LV4")]
    [InlineData("GamePlayLV4", "LV4", "LV5")]
    [InlineData("GamePlayLV5", "LV5", "LV6")]
    [InlineData("GamePlayLV6", "LV6", "LV7")]
    [InlineData("GamePlayLV7", "LV7", "LV8")]
    [InlineData("GamePlayLV8", "LV8", "LV8")]
    public void CompletingALevelSavesItAndUnlocksTheNext(string scene, string level, string unlocked)
    {
        StartLevel(scene);
        // Setting GameComplete directly ends the round without any kills.
        Game.GameComplete = true;
        EngineHost.Run(3);
        // Each level unlocks the next; LV8 sets its own key.
        Assert.Equal(1, PlayerPrefs.GetInt(unlocked, 0));
        Assert.Equal(level, PlayerPrefs.GetString("CurrentLevel", ""));
    }

    [Fact]
    public void TheEndMenuResumesTheCurrentLevelOrExitsToTheMainMenu()
    {
        StartLevel("GamePlayLV2");
        Lose();
        Play.Click("BtnResume");
        // Play.Start clears the log, so a second scene line can only come from Resume reloading
        // the same scene.
        Assert.Equal(2, Play.Log.Count(l => l == "scene: GamePlayLV2"));
        Lose();
        Play.Click("BtnExit");
        Assert.Equal("MainMenu", Play.LastScene());
    }

    [Fact]
    public void OnTouchPlatformsTheEndMenuShowsThePressedButtonAndActsOnRelease()
    {
        StartLevel("GamePlay", "shortgun", RuntimePlatform.Android);
        Lose();
        Play.Click("BtnResume");
        Assert.Equal(2, Play.Log.Count(l => l == "scene: GamePlay"));
        // On a touch platform a full click still resumes, and the end menu is gone.
        Assert.False(Play.Active("GameOverMenu"));
        Lose();
        Vector2 exit = Play.At("BtnExit");
        EngineHost.Press(exit.x, exit.y);
        EngineHost.Step();
        Assert.Equal("btnExitPressed", Play.Shows("BtnExit"));
        Assert.Contains("sound: click", Play.Log);
        // While the pointer is held, the button shows its pressed sprite and the click sound
        // plays, but no scene loads until the release.
        Assert.Equal("GamePlay", Play.LastScene());
        EngineHost.Release();
        EngineHost.Step();
        Assert.Equal("MainMenu", Play.LastScene());
    }

    [Theory]
    [MemberData(nameof(Play.SceneOfEachLevel), MemberType = typeof(Play))]
    public void ResumeLoadsTheSceneOfCurrentLevel(string level, string scene)
    {
        StartLevel("GamePlayLV5");
        Lose();
        // CurrentLevel is changed after the end menu is up, so Resume reads it at click time. LV0
        // loads nothing, and the last scene stays GamePlayLV5.
        PlayerPrefs.SetString("CurrentLevel", level);
        Play.Find("GameOverMenu").GetComponent<GUIGameController>().ResumeGame();
        EngineHost.Step();
        Assert.Equal(scene ?? "GamePlayLV5", Play.LastScene());
    }

    [Fact]
    public void ResumeGameRestartsTheRoundInTheSameScene()
    {
        StartLevel();
        Game.Money = 500;
        Lose();
        // Resuming through the controller restarts the round in place: GameOver clears, money
        // returns to 0 and the HUD refills.
        Game.ResumeGame();
        EngineHost.Run(0.2f);
        Assert.False(Game.GameOver);
        Assert.Equal(0, Game.Money);
        Assert.False(Play.Active("GameOverMenu"));
        Assert.All(new[] { "EnemyConsole", "UpperAnchor", "ShortGun", "CrossEnemy" }, name => Assert.True(Play.Active(name)));
        Assert.Equal("100", Play.Digits(Game.HealthUI));
        Assert.Equal("20", Play.Digits(Game.BulletUI));
        for (int i = 0; i < 20; i++) EngineHost.Click(400, 470);
        Assert.Equal(0, Game.Bullet);
        // As in a fresh round, the empty gun reloads on the next click after the 20 shots.
        EngineHost.Click(400, 470);
        EngineHost.Run(2.5f);
        Assert.Equal(20, Game.Bullet);
        Assert.Equal(1, Game.terrorist.Count(e => !e.Die));
        // Only the starting scene line is logged, because the restart loaded no scene.
        Assert.Single(Play.Log, "scene: GamePlay");
    }
}
