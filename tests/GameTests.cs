// What the Game scene does, driven as a player would (keys and clicks through the real start and scene
// builders): level start, hero control, pickups and shadows, damage and death, retry, results, pause,
// ads/analytics/replay; plus the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the Game scene as a player would, through the real start, menu buttons and held keys, and
/// checks the screen dump, printed log lines, time scale and saved account. Play seeds Random with
/// 3 before start-up so each run repeats exactly. ToFirstDeath replays one fixed key sequence
/// ending with a shadow killing the hero; several tests start from that death, wait 1.2 s for the
/// retry screen, then use a retry, the close button or the result buttons. The key timings depend
/// on the hero's speed and the seed.
/// </summary>
public class GameTests : GameTest
{
    static Transform Cam => Camera.main.transform;
    static Vector3 Pos(Component c) => c.transform.position;
    static void Hold(KeyCode k, float s) { Engine.Press(k); Engine.Wait(s); Engine.Release(k); }
    /// <summary>
    /// Returns a setup action, so money is added after start-up has loaded the account but before
    /// the level starts.
    /// </summary>
    static Action Money(long m) => () => Account.Inventory.AddMoney(m);
    bool Says(string line) => Printed.Contains(line);
    void Clear() => Output.GetStringBuilder().Clear();

    /// <summary>From a fresh save seeded like GAME_SEED=3: Play, a stage, then a wait.</summary>
    void Play(int stage = 0, Action setup = null, float wait = 1)
    {
        // Each test counts results for ads from zero.
        AdsMark.ResetCounter();
        // Reseeded after GameTest's seed of 7 and before start-up, so every random choice from
        // start-up on follows seed 3.
        UnityEngine.Random.InitState(3);
        StartGame();
        // Setup runs once Account exists, and five frames pass before Play is clicked.
        setup?.Invoke();
        Engine.Frames(5);
        Click("PlayButton");
        Click("Stage" + stage);
        Engine.Wait(wait);
    }

    /// <summary>The typed run: picks at -4, lands on row 2 picking at (-3.5,0.4) (a shadow is born),
    /// steps aside and stands until the shadow kills the hero (time stops).</summary>
    void ToFirstDeath(Action setup = null)
    {
        Play(0, setup);
        // These durations are tuned to the hero's speed and seed 3; if the hero misses the
        // pickups, UntilStopped fails the test.
        Hold(KeyCode.A, 1.6f); Hold(KeyCode.D, 1.35f); Engine.Tap(KeyCode.Space); Engine.Wait(0.2f);
        Hold(KeyCode.A, 1.2f); Hold(KeyCode.D, 0.5f);
        UntilStopped();
    }

    static void UntilStopped()
    {
        // At most 500 frames, so a hero that never dies fails the assertion instead of looping
        // forever.
        for (int i = 0; i < 500 && Time.timeScale > 0; i++) Engine.Frame();
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>After a revive: steps away from the shadow and stands until it reaches the hero again.</summary>
    static void DieAgain()
    {
        // 1.2 s covers the revive, which ends between 0.9 s and 1.1 s, after which the hero must
        // be alive.
        Engine.Wait(1.2f);
        Assert.True(Hero.IsAlive);
        Hold(KeyCode.D, 0.5f);
        UntilStopped();
        // Another 1.2 s for the death animation, as after the first death, before the next screen
        // is read.
        Engine.Wait(1.2f);
    }

    [Fact]
    public void LevelStartBuildsTheStageAndSpawnsTheChosenHeroThenLogsRecordsAndPlaysMusic()
    {
        // Hero 3 is owned and selected in setup, so the spawned hero uses the Hero3 controller.
        Play(0, () => { Account.Inventory.PossessHero(3); Account.Inventory.SelectHero(3); }, 0.3f);

        var screen = Screen;
        Assert.Contains("scene: Game", screen);
        // The hero at -1.15 stands 0.5 above the row 1 platform at -1.65, the ground height later
        // tests check.
        foreach (var line in new[] { "Theme0(Clone)/Cloud", "Row1/Platform @ 0.00,-1.65", "Row2/Platform @ -3.50,-0.15", "Row2/Platform @ 3.50,-0.15",
            "Row3/Platform @ 0.00,1.35", "Row4/Platform @ -3.75,2.85", "Row4/Platform @ 3.75,2.85", "PathCover @ 0.00,5.00", "Hero(Clone) @ 0.00,-1.15", "MoneyText: 0" })
            Assert.Contains(line, screen);
        // Stage 0 has no mob group.
        Assert.Empty(Engine.FindAll<MobGroup>());
        Assert.Equal("Hero3", Hero.GetComponent<Animator>().runtimeAnimatorController.name);
        var music = AudioController.Instance.CurrentBGM;
        // The music is one of four game tracks chosen at random.
        Assert.Contains(music, new[] { MusicEnum.GAME_1, MusicEnum.GAME_2, MusicEnum.GAME_3, MusicEnum.GAME_4 });
        var expected = new[] { "[ads] remove banner defaultBanner", $"[audio] {music} (music)", "[analytics] StartLevel level.00.00",
            "[analytics] Use Hero_03 1 0", "[replay] max length 30", "[replay] start recording", "[audio] GAMEPLAY_HERO_BORN_14" };
        // Only lines after the last play-click sound count; Where keeps just the expected lines in
        // print order, so their order is checked while other lines may fall between them.
        var from = Array.LastIndexOf(Printed, "[audio] UI_PLAY_GAME_02") + 1;
        Assert.Equal(expected, Printed.Skip(from).Where(expected.Contains).Take(expected.Length));
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(2, 1, false)]
    [InlineData(5, 2, true)]
    [InlineData(100, 3, true)]
    public void LevelPicksItsSceneSetupAndOddLevelsAreHardWithAMobGroup(int level, int setup, bool hard)
    {
        // Every case records a best score of 100 for levels 0, 2 and 4 before the stage is chosen.
        Play(level, () => { foreach (var l in new[] { 0, 2, 4 }) Account.UpdateLevelData(l, new GameData.LevelData { Level = l, BestScore = 100 }); }, 0.1f);

        // Levels map to themes 1→0, 2→1, 5→2, 100→3; odd levels 1 and 5 are hard, so is level 100,
        // and only 100 plays the XMAS track.
        Assert.Contains($"Theme{setup}(Clone)/Cloud", Screen);
        Assert.Equal(hard, Engine.FindAll<MobGroup>().Any());
        Assert.Contains($"[analytics] StartLevel level.{level:D2}.00", Printed);
        Assert.Equal(level == 100, AudioController.Instance.CurrentBGM == MusicEnum.XMAS);
    }

    [Fact]
    public void HeroIsBornThenRunsStandsLandsIsFollowedAndWraps()
    {
        Play(0, null, 0.06f);
        // 0.06 s in, the hero is still being born and not alive; by 0.66 s it is.
        Assert.False(Hero.IsAlive);
        Engine.Wait(0.6f);
        Assert.True(Hero.IsAlive);

        Hold(KeyCode.RightArrow, 0.4f);
        // 0.4 s of running moves the hero one unit, and it stays on the ground at y = -1.15.
        Assert.Equal(1f, Pos(Hero).x, 1);
        Assert.Equal(-1.15f, Pos(Hero).y, 2);
        Hold(KeyCode.LeftArrow, 0.4f);
        Assert.Equal(0f, Pos(Hero).x, 1);

        // The follow moves the camera's y every frame and would hide the shake: watch it detached.
        var control = Cam.GetComponent<CameraControl>().Set("_focusTarget", null);
        float rest = Cam.position.y;
        Clear();
        Engine.Tap(KeyCode.W);
        // Until the landing sound prints the camera must not move; the loop gives up after 100
        // frames.
        for (int i = 0; i < 100 && !Says("[audio] GAMEPLAY_HERO_LAND_15"); i++) { Assert.Equal(rest, Cam.position.y, 4); Engine.Frame(); }
        var shake = new List<float> { Cam.position.y };
        for (int i = 0; i < 5; i++) { Engine.Frame(); shake.Add(Cam.position.y); }
        // Within five frames of landing the camera moves more than 0.005 from rest, and 0.2 s
        // later it is back within three decimals.
        Assert.Contains(shake, y => Math.Abs(y - rest) > 0.005f);
        Engine.Wait(0.2f);
        Assert.Equal(rest, Cam.position.y, 3);
        // Following is restored for the rest of the test.
        control.Set("_focusTarget", Hero.transform);

        // Up through the gap and left onto row 2; the camera follows the height.
        Engine.Tap(KeyCode.Space); Engine.Wait(0.2f); Hold(KeyCode.A, 0.6f); Engine.Wait(0.5f);
        // Row 2 ground is 0.35, 0.5 above its platforms at -0.15.
        Assert.Equal(0.35f, Pos(Hero).y, 2);
        Assert.True(Pos(Hero).x < -1);
        // Expected camera height: (0.35 + 1.1) × 0.85 - 0.7 = 1.45 × 0.85 - 0.7 = 0.5325.
        Assert.Equal((0.35f + 1.1f) * 0.85f - 0.7f, Cam.position.y, 2);

        // Out of the left side, in from the right one, still on row 2.
        Hold(KeyCode.A, 2.2f);
        Engine.Wait(0.3f);
        // Having left past the left edge, the hero must be on the right side, x > 3, at the same
        // height.
        Assert.True(Pos(Hero).x > 3, "wrapped to " + Pos(Hero));
        Assert.Equal(0.35f, Pos(Hero).y, 2);
    }

    [Fact]
    public void JumpCounterAllowsOneAirJumpAndRearmsOnTheGround()
    {
        Play();
        var body = Hero.GetComponent<Rigidbody2D>();
        Engine.Tap(KeyCode.Space);
        // A jump from the ground starts faster than 6 upward.
        Assert.True(body.velocity.y > 6);
        Engine.Frames(5);
        float before = body.velocity.y;
        Engine.Tap(KeyCode.W);
        // Five frames later the rise has slowed below 5.5, and a second tap lifts it above 6
        // again: one jump in the air.
        Assert.True(body.velocity.y > 6 && before < 5.5f, "double jump");
        Engine.Frames(3);
        before = body.velocity.y;
        Engine.Tap(KeyCode.UpArrow);
        // A third tap in the air adds nothing, so the speed keeps falling.
        Assert.True(body.velocity.y < before, "no third jump");
        Engine.Wait(1.5f);
        // Back on the ground after 1.5 s, which rearms the jumps.
        Assert.Equal(-1.15f, Pos(Hero).y, 2);
        Engine.Tap(KeyCode.UpArrow);
        Assert.True(body.velocity.y > 6);

        // A held key is one jump, and past the dash time the dash carries how long it is held.
        Engine.Wait(1.5f);
        Engine.Press(KeyCode.Space);
        Engine.Wait(0.3f);
        Assert.InRange(GamePad.Instance.GetCommand(GamePad.COMMAND_TYPE.DASH), 0.28f, 0.32f);
        // After 0.3 s held the hero still rises, but slower than the 6 a fresh jump gives.
        Assert.True(body.velocity.y > 0 && body.velocity.y < 6, "no second jump while held");
        Engine.Release(KeyCode.Space);
    }

    [Fact]
    public void PickupsScoreAndRespawnAndTheSecondPickBearsAShadowThatReplaysTheHeroPath()
    {
        Play();
        Clear();
        Hold(KeyCode.A, 1.6f);
        // Holding left 1.6 s reaches the pickup at x = -4: one pick, money 1 and the coin sound,
        // with no shadow yet.
        Assert.Equal(1, Game.PickupPicked);
        Assert.Contains("MoneyText: 1", Screen);
        Assert.Contains("[audio] GAMEPLAY_PICKUP_COIN_06", Printed);
        Assert.Empty(Engine.FindAll<ShadowActor>());
        // Counts pickups away from x = -4, the respawned one: none after 0.5 s, one after 1.35 s.
        Func<int> fresh = () => Engine.FindAll<PickupActor>().Count(p => Pos(p).x != -4);
        Engine.Press(KeyCode.D); Engine.Wait(0.5f);
        Assert.Equal(0, fresh());
        Engine.Wait(0.85f); Engine.Release(KeyCode.D);
        Assert.Equal(1, fresh());

        Engine.Tap(KeyCode.Space); Engine.Wait(0.2f);
        Engine.Press(KeyCode.A);
        int frames = 0;
        // frames keeps counting into the next loop, so A stays held 60 frames in all whatever
        // frame the pick happens on.
        for (; frames < 60 && Game.PickupPicked < 2; frames++) Engine.Frame();
        var shadow = Engine.FindAll<ShadowActor>().Single();
        // Two picks give score 2; the shadow is born at the hero's position and is not live yet.
        Assert.Equal(2, Game.Score);
        Assert.Equal(Pos(Hero), Pos(shadow));
        Assert.False(shadow.IsLive);

        var path = new List<Vector3> { Pos(Hero) };
        for (; frames < 60; frames++) { Engine.Frame(); path.Add(Pos(Hero)); }
        Engine.Release(KeyCode.A);
        Engine.Press(KeyCode.D);
        for (int i = 0; i < 25; i++) { Engine.Frame(); path.Add(Pos(Hero)); }
        Engine.Release(KeyCode.D);
        // path holds the hero's position once per frame from the pick on, 75 entries before the
        // shadow is checked again.
        while (path.Count < 75) { Engine.Frame(); path.Add(Pos(Hero)); }
        Assert.False(shadow.IsLive);
        Assert.Contains("[audio] GAMEPLAY_SHADOW_BORN_07", Printed);
        for (int i = 0; i < 20; i++) { Engine.Frame(); path.Add(Pos(Hero)); }
        Assert.True(shadow.IsLive);
        // Replaying the hero's path about 1.5 s behind (one shadow: 1 × its delay + 0.5).
        Assert.NotEqual(path[0], Pos(shadow));
        // path's last entry is the hero now, so path[Count - 77] is where the hero stood 76 frames
        // earlier, and the shadow must be exactly there, past path[0] where it was born.
        Assert.Equal(path[path.Count - 77], Pos(shadow));
    }

    [Fact]
    public void LifeRulesPowerUpAddsOneHitsCostOneAndInvincibilityBlocksThem()
    {
        Play();
        // A shadow as a pick makes it: at the hero, live after its delay (the hero stands inside it).
        var shadow = (ShadowActor)ActorFactory.Instance.CreateActor(ActorType.SHADOW);
        shadow.transform.position = Pos(Hero);
        Game.AddShadow(shadow);
        // Touching the shadow before it is live costs nothing: life stays 1.
        Hero.InteractWithAnotherActor(shadow);
        Assert.Equal(1, Hero.Life);
        Engine.Wait(1.6f);
        Assert.True(shadow.IsLive);

        Hero.PowerUp(10);
        Hero.PowerUp(2);
        // Two power-ups leave life at 2, and 0.2 s later the hero is invincible, so the live
        // shadow's touch costs nothing.
        Assert.Equal(2, Hero.Life);
        Engine.Wait(0.2f);
        Assert.Equal("Hero2", Hero.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(shadow.IsLive && Hero.IsInvincible);
        Hero.InteractWithAnotherActor(shadow);
        Assert.Equal(2, Hero.Life);

        Engine.Wait(2f);
        // 2 s later invincibility has ended and a touch costs one life; the hit returns the
        // controller to the hero in battle and makes the hero invincible again.
        Assert.False(Hero.IsInvincible);
        Hero.InteractWithAnotherActor(shadow);
        Assert.Equal(1, Hero.Life);
        Engine.Wait(0.2f);
        Assert.Equal("Hero" + Account.Inventory.HeroInBattle, Hero.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(shadow.IsLive && Hero.IsInvincible);
        Hero.InteractWithAnotherActor(shadow);
        Assert.Equal(1, Hero.Life);

        // A mob hurts like a shadow, once it is live.
        Engine.Wait(1.6f);
        // The minion is not live one frame after creation, so the first touch costs nothing; 0.5 s
        // later it is live and the hit's invincibility has ended, so the next touch takes the last
        // life and stops time.
        var mob = ActorFactory.Instance.CreateMobGroup(0).GetComponentInChildren<MinionActor>();
        Engine.Frame();
        Hero.InteractWithAnotherActor(mob);
        Assert.Equal(1, Hero.Life);
        Engine.Wait(0.5f);
        Assert.True(mob.IsLive && !Hero.IsInvincible);
        Hero.InteractWithAnotherActor(mob);
        Assert.Equal(0, Hero.Life);
        Assert.False(Hero.IsAlive);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ShadowKillsTheHeroTimeStopsAndAfterTheUnscaledDeathTheRetryScreenOpens()
    {
        ToFirstDeath();
        var at = Pos(Hero);
        Assert.Equal(0, Hero.Life);
        Assert.False(Hero.IsAlive);
        Assert.Contains("[audio] GAMEPLAY_HERO_DIE_05", Printed);
        // While time is stopped the dying hero animates on unscaled time; it is back to Normal
        // once the retry screen opens.
        Assert.Equal(AnimatorUpdateMode.UnscaledTime, Hero.GetComponent<Animator>().updateMode);
        Engine.Wait(0.9f);
        // The retry screen is not open 0.9 s after death, but is by 1.2 s.
        Assert.DoesNotContain("CloseButton", Screen);
        Engine.Wait(0.3f);

        var screen = Screen;
        // MoneyText 2 is this run's two coins; the price is 20.
        foreach (var line in new[] { "timeScale: 0", "PriceText: 20", "RetryUI(Clone)/MoneyText: 2", "[RetryByMoneyButton]", "[RetryByAdsButton]", "[CloseButton]" })
            Assert.Contains(line, screen);
        Assert.Equal(at, Pos(Hero));
        Assert.Equal(AnimatorUpdateMode.Normal, Hero.GetComponent<Animator>().updateMode);
        Assert.Contains("[ads] show banner defaultBanner Banner BOTTOM_CENTER 0", Printed);
        Assert.Contains("[replay] pause recording", Printed);
    }

    [Fact]
    public void RetryByMoneyTakesThePriceRevivesAfterTheAnimationAndIsTheOnlyRetry()
    {
        // Account money 30 plus this run's 2 coins shows as 32; the retry takes 20 from the
        // account's 30, leaving 10.
        ToFirstDeath(Money(30));
        Engine.Wait(1.2f);
        Assert.Contains("RetryUI(Clone)/MoneyText: 32", Screen);
        Clear();
        Click("RetryByMoneyButton");

        Assert.Equal(10, Account.Inventory.Money);
        Assert.Equal(1, Hero.Life);
        Assert.DoesNotContain("CloseButton", Screen);
        // Only bracketed log lines without the born sound, in print order: the click, the
        // analytics, recording resumed, banner removed.
        Assert.Equal(new[] { "[audio] UI_DEFAULT_CLICK_01", "[analytics] Use RetryByMoney 1 0", "[replay] resume recording", "[ads] remove banner defaultBanner" },
            Printed.Where(l => l.StartsWith("[") && !l.Contains("BORN")).ToArray());
        Engine.Wait(0.9f);
        // Time stays stopped through the revive animation at 0.9 s and runs again by 1.1 s; the
        // revived hero is alive and invincible.
        Assert.Equal(0, Time.timeScale);
        Engine.Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Hero.IsAlive);
        Assert.True(Hero.IsInvincible);

        DieAgain();
        // After a second death the result opens directly, so the money retry is offered once per
        // game; the result money 12 is the account's 10 plus the run's 2.
        Assert.DoesNotContain("RetryByMoneyButton", Screen);
        Assert.Contains("ResultUI(Clone)/MoneyText: 12", Screen);
    }

    [Fact]
    public void RetryByAdsRevivesOnceAndTheEarnedVideoPlaysOnTheResult()
    {
        ToFirstDeath();
        Engine.Wait(1.2f);
        Clear();
        Click("RetryByAdsButton");
        Assert.Contains("[analytics] Use RetryByAds 1 0", Printed);
        // A retry by ads costs no money.
        Assert.Equal(0, Account.Inventory.Money);

        DieAgain();
        Assert.DoesNotContain("RetryByAdsButton", Screen);
        Assert.Contains("ScoreText: 2", Screen);
        Assert.Contains("[ads] show video rewardedVideo", Printed);
        // The rewarded video earned by the retry plays when the result opens, and the ad counter
        // is back at 0.
        Assert.Equal(0, AdsMark.Counter);
    }

    [Fact]
    public void MoneyRetryThatCannotBePaidShakesTheButtonAndChangesNothing()
    {
        ToFirstDeath(Money(17));
        Engine.Wait(1.2f);
        // 17 in the account plus 2 coins shows 19, under the price of 20.
        Assert.Contains("RetryUI(Clone)/MoneyText: 19", Screen);
        var button = Find<UnityEngine.UI.Button>("RetryByMoneyButton").transform;
        var home = button.localPosition;
        Clear();
        Click("RetryByMoneyButton");
        Engine.Frames(3);
        // The refused click shakes the button: moved three frames later, home again after 0.6 s.
        Assert.NotEqual(home, button.localPosition);
        Engine.Wait(0.6f);
        Assert.Equal(home, button.localPosition);
        Assert.Equal(17, Account.Inventory.Money);
        Assert.Equal(0, Game.RetryCount);
        Assert.Equal(0, Hero.Life);
        Assert.Contains("[CloseButton]", Screen);
        // Money, retry count and life are unchanged, the close button is still offered, and no
        // analytics line was printed.
        Assert.DoesNotContain(Printed, l => l.StartsWith("[analytics]"));
    }

    [Fact]
    public void ClosingFinishesTheGameShowsTheResultDoublesTheRewardByVideoAndSavesEverything()
    {
        ToFirstDeath();
        // With the counter at 4 this result shows no ad; the next test sets 5 so its result is the
        // sixth.
        AdsMark.Counter = 4;
        Engine.Wait(1.2f);
        Clear();
        Click("CloseButton");

        var screen = Screen;
        foreach (var line in new[] { "ScoreText: 2", "BestScoreText: 2", "ResultUI(Clone)/MoneyText: 2", "CoinText: +2 Coins", "NewRecordText: new record!", "[MoreCoinByAdsButton]" })
            Assert.Contains(line, screen);
        foreach (var line in new[] { "[analytics] Score Level=level.00.00 2", "[analytics] BestScore010", "[analytics] FinishLevel level.00.00" })
            Assert.Contains(line, Printed);
        Assert.DoesNotContain(Printed, l => l.StartsWith("[ads] show") && !l.Contains("banner"));
        Assert.Equal(2, Everyplay.Metadata["score"]);
        // Recording metadata holds the score and the new-record caption.
        Assert.Equal("My New Record: ", Everyplay.Metadata["newrecord"]);

        Click("MoreCoinByAdsButton");
        Engine.Frames(2);
        Assert.Contains("[ads] show video rewardedVideo", Printed);
        screen = Screen;
        // The video doubles the reward from +2 to +4 coins and removes the offer.
        Assert.Contains("CoinText: +4 Coins", screen);
        Assert.Contains("ResultUI(Clone)/MoneyText: 4", screen);
        Assert.DoesNotContain("MoreCoinByAdsButton", screen);

        Click("ResultUI(Clone)/GoHomeButton");
        Engine.Frames(3);
        Assert.Equal("Home", Engine.SceneName);
        // Leaving for Home restores normal time.
        Assert.Equal(1, Time.timeScale);

        // Restart reloads from the same save folder: best score, money 4, the level best and the
        // run's history (2 coins, 1 shadow, 1 kill) were all saved.
        Restart();
        Assert.Equal(2, Account.BestScore);
        Assert.Equal(4, Account.Inventory.Money);
        Assert.Equal(2, Account.GetLevel(0).BestScore);
        Assert.Equal((2L, 1L, 1L), (Account.History.Coin, Account.History.Shadow, Account.History.Killed));
    }

    [Fact]
    public void ScoreUnderTheBestKeepsItButRaisesTheLevelBestAndASixthResultShowsAnAdThenReplayPlaysAgain()
    {
        ToFirstDeath(() =>
        {
            // An account best of 5 and a level best of 1, so the score of 2 beats only the level
            // best.
            Account.UpdateScore(5);
            Account.UpdateLevelData(0, new GameData.LevelData { Level = 0, BestScore = 1 });
        });
        AdsMark.Counter = 5;
        Engine.Wait(1.2f);
        Click("CloseButton");

        var screen = Screen;
        Assert.Contains("BestScoreText: 5", screen);
        Assert.DoesNotContain("NewRecordText", screen);
        Assert.DoesNotContain(Printed, l => l.StartsWith("[analytics] BestScore"));
        Assert.Equal("", Everyplay.Metadata["newrecord"]);
        Assert.True(Game.NewLevelRecord);
        // The level best rises to 2 while the account best stays 5, with no record text,
        // best-score event or caption.
        Assert.Equal(2, Account.GetLevel(0).BestScore);
        // The sixth result's ad: the rewarded video is preferred when ready (in the stand-in it always is).
        Assert.Contains("[ads] show video rewardedVideo", Printed);
        // Counter 5 makes this the sixth result, which shows an ad and resets the counter.
        Assert.Equal(0, AdsMark.Counter);

        Clear();
        Click("ResultUI(Clone)/ReplayButton");
        Engine.Wait(0.2f);
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[analytics] StartLevel level.00.00", Printed);
        // Replay starts level 0 again at normal time, with the run's money back at 0.
        Assert.Contains("MoneyText: 0", Screen);
    }

    [Fact]
    public void PlayTogglePausesTimeMusicAndRecordingAndResumesAfterTheUnscaledAnimation()
    {
        Play();
        var music = AudioController.Instance._MusicSource;
        Clear();
        Click("PlayToggle");
        // Pausing stops time, the music and the recording.
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.Contains("[replay] pause recording", Printed);
        var at = Pos(Hero);
        Hold(KeyCode.D, 0.5f);
        // While paused, held keys do not move the hero, and the pause panel plays its Pause state.
        Assert.Equal(at, Pos(Hero));
        Assert.True(Find<Animator>("PausePanel").GetCurrentAnimatorStateInfo(0).IsName("Pause"));

        Click("PlayToggle");
        Engine.Wait(0.2f);
        // Resuming waits for the panel's animation: time is still stopped 0.2 s after the click
        // and runs by 0.4 s.
        Assert.Equal(0, Time.timeScale);
        Engine.Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.Contains("[replay] resume recording", Printed);
        Hold(KeyCode.D, 0.4f);
        // Control works again: 0.4 s to the right moves one unit.
        Assert.Equal(at.x + 1, Pos(Hero).x, 1);

        // The record toggle pauses the capture, and a pause of the game does not resume it.
        var record = Find<ToggleButton>("RecordButton");
        // Ending with off leaves the capture paused.
        record.isOn = false; record.isOn = true; record.isOn = false;
        Assert.True(Everyplay.IsPaused());
        Click("PlayToggle"); Click("PlayToggle"); Engine.Wait(0.4f);
        Assert.True(Everyplay.IsPaused());
        // Only turning the toggle back on resumes the capture.
        record.isOn = true;
        Assert.False(Everyplay.IsPaused());
    }

    [Theory]
    [InlineData("GoHomeButton", "Home")]
    [InlineData("ReplayButton", "Game")]
    public void PausePanelButtonsLeaveTheLevelAsFailedAndDropTheRecording(string button, string scene)
    {
        Play();
        Click("PlayToggle");
        Clear();
        Click("PausePanel/" + button);
        // Either button fails the level and stops the recording at once, while the scene changes
        // 0.2 s later at normal time; only Replay starts level 0 again.
        Assert.Contains("[analytics] FailLevel level.00.00", Printed);
        Assert.Contains("[replay] stop recording", Printed);
        Assert.Equal("Game", Engine.SceneName);
        Engine.Wait(0.2f);
        Assert.Equal(scene, Engine.SceneName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(scene == "Game", Says("[analytics] StartLevel level.00.00"));
    }

    [Fact]
    public void PausePopupShowsMoneyWithABannerAndResumeClosesIt()
    {
        Play(0, Money(7));
        Clear();
        // The pause event alone opens the popup: time stops, the account's money of 7 shows and a
        // banner appears.
        ZALVINORControlCenter.Instance.FireEvent(UIEvents.EVENT_PAUSE);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PauseGameUI(Clone)/MoneyText: 7", Screen);
        Assert.Contains("[ads] show banner defaultBanner Banner BOTTOM_CENTER 0", Printed);

        Click("ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("ResumeButton", Screen);
        // Resume restores time and closes the popup, and the last ads line removes the banner.
        Assert.Equal("[ads] remove banner defaultBanner", Printed.Last(l => l.StartsWith("[ads]")));
    }
}
