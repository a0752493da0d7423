// Parts no scene holds, each run once under the stand-in engine through the game's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZALVINORAppLogger;

/// <summary>
/// Builds components in code, a few per test, and drives them through Engine's frames, waits,
/// clicks and touches, so the game's own code runs as it would in a scene; each test then checks
/// what changed. Observer records every event it was built for as name:body, Probe records the
/// animation callbacks an Actor receives, and Log captures what the game writes to standard error
/// while logging is forced on. Helpers put each new component on a fresh GameObject, and the base
/// class resets the engine before every test.
/// </summary>
public class ComponentTests : GameTest
{
    /// <summary>
    /// Registers itself when constructed and unregisters on Dispose, so a using declaration keeps
    /// it listening only for the rest of the test.
    /// </summary>
    class Observer : IGIIEventObserverEx, IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        public IList<string> InterestedEvents { get; }
        public Observer(params string[] names) { InterestedEvents = names; Center.RegisterEventObserverEx(this); }
        public bool OnEvent(IGIIEvent e) { Seen.Add(e.Name + ":" + e.Body); return true; }
        public void Dispose() => Center.UnregisterEventObserverEx(this);
    }

    class Probe : Actor
    {
        /// <summary>
        /// Entries read "enter S" or "exit S", in the order the animator reports state changes.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public override void OnEnterAnimationState(Animator a, string s) => Calls.Add("enter " + s);
        public override void OnExitAnimationState(Animator a, string s) => Calls.Add("exit " + s);
    }

    /// <summary>
    /// Saves the logger switch and the error writer, forces logging on and points Console.Error at
    /// a StringWriter while act runs. The finally puts both back even when act throws, so later
    /// tests print as before. Only text written to Console.Error is returned.
    /// </summary>
    static string Log(Action act)
    {
        var (was, err, log) = (Debug.logger.logEnabled, Console.Error, new StringWriter());
        Debug.logger.logEnabled = true;
        Console.SetError(log);
        try { act(); } finally { Console.SetError(err); Debug.logger.logEnabled = was; }
        return log.ToString();
    }

    static ZALVINORControlCenter Center => ZALVINORControlCenter.Instance;
    static HeroAnimationState NewHeroAnimationState(string state, bool exit = false) => new HeroAnimationState { _StateName = state, _FireExitEvent = exit };
    /// <summary>
    /// Each call makes a new GameObject with the given name, so components added this way never
    /// share an object.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void UICommandsAreRegisteredAtStart()
    {
        // Commands registered under the same names before start-up; the test expects start-up to
        // register its own under these names, so executing them never reaches these and stale
        // stays false.
        bool stale = false;
        foreach (var name in new[] { UICommands.SHOW_MAIN_UI, UICommands.CLOSE_CURRENT_MAIN_UI })
            Center.RegisterCommand(name, e => new ZALVINORSimpleCommand("stale", () => stale = true));
        StartGame();
        // Registered after start-up and only for UI_SHOP's SHOW_READY event, so the single
        // expected entry shows the show command fires it once, with the UI name as body.
        using var seen = new Observer(UIEvents.Event("UI_SHOP", UIEventEnum.SHOW_READY));
        Center.ExecuteCommand(UICommands.SHOW_MAIN_UI, "UI_SHOP");
        Center.ExecuteCommand(UICommands.CLOSE_CURRENT_MAIN_UI, "UI_SHOP");
        Assert.False(stale);
        Assert.Equal(new[] { "UIEvents.UI_SHOP.SHOW_READY:UI_SHOP" }, seen.Seen);
    }

    [Fact]
    public void GamePlayCommandsPauseResumeAndStopTheMusic()
    {
        StartGame();
        var music = AudioController.Instance._MusicSource;
        // Runs one command, then reports whether the music source is playing.
        bool After(string command) { Center.ExecuteCommand(command); return music.isPlaying; }
        // Array elements are evaluated left to right, so the commands run in this order and each
        // value is read right after its command: playing at start, stopped by pause, playing after
        // resume, stopped by a new game.
        Assert.Equal(new[] { true, false, true, false }, new[] { music.isPlaying, After(GamePlayCommands.COMMAND_GAME_PAUSE),
            After(GamePlayCommands.COMMAND_GAME_RESUME), After(GamePlayCommands.COMMAND_NEW_GAME) });
        Assert.Equal(MusicEnum.NULL, AudioController.Instance.CurrentBGM);
    }

    [Fact]
    public void AnimationStatesReportToTheHeroEventsAndToTheirActor()
    {
        using var seen = new Observer(HeroAnimationState.HERO_ANIMATION_ENTER_EVENT, HeroAnimationState.HERO_ANIMATION_EXIT_EVENT);
        // The hero controller goes from Born to Idle, and only Born's behaviour has _FireExitEvent
        // set, so the expected events hold one exit, for Born, while Idle is only entered.
        Add<Animator>("Hero").runtimeAnimatorController = new RuntimeAnimatorController("Hero")
            .State("Born", 0.1f, "Idle", null, NewHeroAnimationState("Born", exit: true)).State("Idle", 1, null, null, NewHeroAnimationState("Idle"));
        // Same two-state shape for an Actor; up selects whether the states find their Actor on the
        // animator's own object or in its parent.
        RuntimeAnimatorController Actor(bool up) => new RuntimeAnimatorController("Actor").State("Born", 0.1f, "Alive", null,
            new ActorAnimationState { _StateName = "Born", _FireExitEvent = true, _ActorInParent = up })
            .State("Alive", 1, null, null, new ActorAnimationState { _StateName = "Alive", _ActorInParent = up });
        var own = Add<Probe>("Own");
        own.gameObject.AddComponent<Animator>().runtimeAnimatorController = Actor(false);
        var parent = Add<Probe>("Parent");
        var body = Add<Animator>("Body");
        // Body has no Actor of its own, so its states must reach the Probe on Parent.
        body.transform.SetParent(parent.transform);
        body.runtimeAnimatorController = Actor(true);
        Engine.Frames(6);
        Assert.Equal(new[] { "Event.Hero.Animation.Enter:Born", "Event.Hero.Animation.Exit:Born", "Event.Hero.Animation.Enter:Idle" }, seen.Seen);
        Assert.Equal(new[] { "enter Born", "exit Born", "enter Alive" }, own.Calls);
        // The parent lookup must deliver the same calls, in the same order, as the lookup on the
        // animator's own object.
        Assert.Equal(own.Calls, parent.Calls);
    }

    [Fact]
    public void LocalizedImageAndButtonTakeTheSystemLanguagesSprites()
    {
        Sprite old = Sprite.Blank("old"), en = Sprite.Blank("en"), zh = Sprite.Blank("zh"), down = Sprite.Blank("down");
        // Builds a fresh Image and Button for the given language, gives both the sprite old, and
        // fills entries 0 and 1 of each localization list; only Button entry 1 carries a pressed
        // sprite. One frame lets the components apply the language, then the image sprite, button
        // sprite and pressed sprite are returned.
        Sprite[] Shown(SystemLanguage language)
        {
            Application.systemLanguage = language;
            var image = Add<Image>("Picture");
            image.sprite = old;
            // The list must already hold at least two entries when the component is added.
            var texts = image.gameObject.AddComponent<ZALVINORAutoLocalizationImage>()._localizedTextures;
            (texts[0].Resource, texts[1].Resource) = (en, zh);
            var button = Add<Button>("Button");
            button.targetGraphic = button.gameObject.AddComponent<Image>();
            (button.image.sprite, button.spriteState) = (old, new SpriteState { pressedSprite = old });
            var sets = button.gameObject.AddComponent<ZALVINORAutoLocalizationButton>()._localizedTextures;
            (sets[0].Resource, sets[1].Resource) = (new ButtonSprites { NormalSprite = en }, new ButtonSprites { NormalSprite = zh, PressedSprite = down });
            Engine.Frame();
            return new[] { image.sprite, button.image.sprite, button.spriteState.pressedSprite };
        }
        // systemLanguage is a static setting, so it is put back to English even when an assertion
        // fails.
        try
        {
            // ChineseSimplified takes entry 1: zh for both normal sprites and down for pressed.
            // French leaves all three at old.
            Assert.Equal(new[] { zh, zh, down }, Shown(SystemLanguage.ChineseSimplified));
            Assert.Equal(new[] { old, old, old }, Shown(SystemLanguage.French));
        }
        finally { Application.systemLanguage = SystemLanguage.English; }
    }

    [Fact]
    public void ToggleButtonSwapsSpritesAndNavigateButtonReportsWhileHeld()
    {
        Sprite on = Sprite.Blank("on"), off = Sprite.Blank("off");
        ToggleButton toggle = null;
        Engine.Build(() =>
        {
            toggle = Add<ToggleButton>("Sound");
            toggle.targetGraphic = toggle.gameObject.AddComponent<Image>();
            (toggle._OnState, toggle._OffState) = (new SpriteState { highlightedSprite = on }, new SpriteState { highlightedSprite = off });
        });
        // The image sprite follows the highlightedSprite of the current state: off before any
        // click, on after the click, off again once isOn is set false in code.
        var shown = new List<Sprite> { toggle.image.sprite };
        Click("Sound");
        shown.Add(toggle.image.sprite);
        toggle.isOn = false;
        shown.Add(toggle.image.sprite);
        Assert.Equal(new[] { off, on, off }, shown);

        var nav = Add<NavigateButton>("Left");
        var pressed = new List<bool>();
        // onPressed gets true while held and false after release; four trues are expected across
        // the press and its three frames, but only one false although two frames pass after
        // release.
        nav.onPressed += pressed.Add;
        Engine.Frame();
        nav.OnPointerDown(null);
        Engine.Frames(3);
        nav.OnPointerUp(null);
        Engine.Frames(2);
        Assert.Equal(new[] { true, true, true, true, false }, pressed);
    }

    [Fact]
    public void TimersFireEveryIntervalAndTimeToLiveEndsItsObject()
    {
        // At half speed, scaled time runs at half of real time, which the tick counts below depend
        // on.
        Time.timeScale = 0.5f;
        var ticks = new List<string>();
        TimerBehaviour Timer(string name, bool real)
        {
            // Both tick every 0.1 s; only Real counts unscaled time and also fires once on start.
            var t = Add<TimerBehaviour>(name);
            (t._Interval, t._UseRealtime, t._CallOnStart, t._TimerEvent) = (0.1f, real, real, x => ticks.Add(x.name));
            return t;
        }
        var (scaled, real) = (Timer("Scaled", false), Timer("Real", true));
        Engine.Frame();
        // After one frame only Real's start call has fired.
        Assert.Equal(new[] { "Real" }, ticks);
        Engine.Frames(22);
        // Real's LiveTime of 0.4 gives 0.4 / 0.1 = 4 ticks plus the start call, 5 in all; Scaled
        // has lived half as long, 0.2, at timeScale 0.5, giving 2 ticks and no start call.
        Assert.Equal((2, 5, 0.2, 0.4), (ticks.Count(n => n == "Scaled"), ticks.Count(n => n == "Real"), Math.Round(scaled.LiveTime, 3), Math.Round(real.LiveTime, 3)));

        Time.timeScale = 1;
        using var seen = new Observer(Actor.EVENT_DEAD);
        var actor = Add<Actor>("Mob");
        var life = actor.gameObject.AddComponent<TimeToLiveBehaviour>();
        var smoke = Add<TimeToLiveBehaviour>("Smoke");
        // Both get 0.2 s: the one with an Actor is expected to die through the Actor, the plain
        // one to be destroyed.
        life._TimeToLive = smoke._TimeToLive = 0.2f;
        Engine.Frames(5);
        // A destroyed Unity object converts to false, so smoke still exists here.
        Assert.True(seen.Seen.Count == 0 && smoke);
        Engine.Frames(10);
        Assert.Equal(new[] { Actor.EVENT_DEAD + ":" + actor }, seen.Seen);
        // The Actor fires EVENT_DEAD with itself as body and the behaviour only disables itself,
        // leaving the Actor's object in place, while the plain object is gone.
        Assert.True(!life.enabled && actor != null && smoke == null);
    }

    [Fact]
    public void PoolableReturnsToThePoolAfterTheDelay()
    {
        var pooled = Add<SimplePoolableBehaviour>("Coin");
        Engine.Frame();
        // After the 0.1 s delay the object is deactivated, not destroyed: still active three
        // frames in, inactive four frames later.
        pooled.ReturnToPool(0.1f);
        Engine.Frames(3);
        Assert.True(pooled.gameObject.activeSelf);
        Engine.Frames(4);
        Assert.False(pooled.gameObject.activeSelf);
    }

    [Fact]
    public void RenderQueuesAreSetExceptDefault()
    {
        // A SpriteRenderer with ManualRendererQueue set to the given queue and offset 5; the
        // renderer's shared material is returned for checking.
        Material Manual(RENDER_QUEUE queue)
        {
            var manual = Add<SpriteRenderer>("R").gameObject.AddComponent<ManualRendererQueue>();
            (manual._RenderQueue, manual._RenderQueueOffset) = (queue, 5);
            return manual.GetComponent<Renderer>().sharedMaterial;
        }
        var m = new[] { Manual(RENDER_QUEUE.TRANSPARENT), Manual(RENDER_QUEUE.DEFAULT), new Material("Top"), new Material("Left") };
        MaterialConfig Config(Material mat, RENDER_QUEUE q, int offset)
            => new MaterialConfig { _Materail = mat, _RenderQueueConfig = new RenderQueueConfig { _RenderQueue = q, _RenderQueueOffset = offset } };
        Engine.Build(() => Add<MaterialsManager>("Materials")._MaterialConfigs =
            new[] { Config(m[2], RENDER_QUEUE.OVERLAY, -10), Config(m[3], RENDER_QUEUE.DEFAULT, 7) });
        Engine.Frame();
        // Expected values fit base plus offset: TRANSPARENT 3000 + 5 = 3005 and OVERLAY 4000 - 10
        // = 3990, while DEFAULT leaves both of its materials at 2000 and ignores their offsets of
        // 5 and 7.
        Assert.Equal(new[] { 3005, 2000, 3990, 2000 }, m.Select(x => x.renderQueue));
    }

    [Fact]
    public void PlatformsArePlacedOnTheirRowsAndCreatedMirroredAtRandom()
    {
        // Rows of height 1.5 start at y = -5, and only rows 1 to 3 exist.
        var builder = Add<PlatformBuilder>("Level");
        (builder._Origin, builder._GridSize, builder._TotalRows) = (new Vector2(0, -5), new Vector2(2, 1.5f), 3);
        Transform Put(float x, float y, float w, float h)
        {
            var p = Add<Platform>("P");
            p.transform.SetParent(builder.transform);
            (p.PositionInGrid, p.Size) = (new Vector2(x, y), new Vector2(w, h));
            return p.transform;
        }
        // Grid positions and sizes: low lies in row 1, high in row 3, beyond in row 4, past
        // _TotalRows.
        var (low, high, beyond) = (Put(2, 1, 2, 1), Put(1, 3, 1, 2), Put(0, 4, 1, 1));
        builder.Build();
        // Positions fit origin + (grid position - size / 2) × grid size: low is x = 0 + (2 - 1) ×
        // 2 = 2, y = -5 + (1 - 0.5) × 1.5 = -4.25; high is x = (1 - 0.5) × 2 = 1, y = -5 + (3 - 1)
        // × 1.5 = -2. Each platform moves under a child named after its row.
        Assert.Equal(("Row1", new Vector3(2, -4.25f)), (low.parent.name, low.position));
        Assert.Equal(("Row3", new Vector3(1, -2f)), (high.parent.name, high.position));
        // A platform in a row beyond _TotalRows stays directly under the builder.
        Assert.Same(builder.transform, beyond.parent);

        GameObject Prefab(string name) => GameObject.CreateAsset(name).AddComponent<PlatformBuilder>().gameObject;
        var control = Add<PlatformControl>("Control");
        control._PrebuiltPlatforms = new[] { Prefab("A"), Prefab("B") };
        // Index 1 picks the second prefab; -1 picks at random, and twenty picks must cover both
        // prefabs and both mirrorings, x scale -1 and 1. GameTest seeds Random with 7, so the
        // picks repeat from run to run.
        Assert.Equal("B(Clone)", control.CreatePlatform(1).name);
        var made = Enumerable.Range(0, 20).Select(_ => control.CreatePlatform(-1)).ToList();
        Assert.Equal(new[] { "A(Clone)", "B(Clone)" }, made.Select(p => p.name).Distinct().OrderBy(n => n));
        Assert.Equal(new[] { -1f, 1f }, made.Select(p => p.transform.localScale.x).Distinct().OrderBy(x => x));
    }

    [Fact]
    public void FactoryCreatesActorsAndMobsAndLookupsFindTheirEntries()
    {
        // Coin is an asset whose actor type is PICKUP; the factory's group lists it under that
        // type.
        var coin = GameObject.CreateAsset("Coin").AddComponent<Actor>().Set("_actorType", ActorType.PICKUP);
        ActorFactory factory = null;
        Engine.Build(() =>
        {
            factory = Add<ActorFactory>("Factory");
            factory._ActorTypeGroups = new[] { new ActorTypeGroup { Type = ActorType.PICKUP, Actors = new[] { coin } } };
            factory._MobGroupDefines = new[] { GameObject.CreateAsset("Mobs").AddComponent<MobGroup>() };
        });
        var made = factory.CreateActor(ActorType.PICKUP);
        Assert.Equal(("Coin(Clone)", ActorType.PICKUP, true), (made.name, made.Type, made.gameObject.activeInHierarchy));
        // Starts non-null so Assert.Null shows CreateActor returned null for PORTAL, not that the
        // variable was left unset.
        Actor missing = coin;
        // A type with no group logs this warning and yields no actor.
        Assert.Contains("warning: !! Actor Type [PORTAL] not exists !!", Log(() => missing = factory.CreateActor(ActorType.PORTAL)));
        Assert.Null(missing);
        Assert.Equal("Mobs(Clone)", factory.CreateMobGroup(0).name);

        var config = Add<DataConfig>("Config");
        var warrior = new HeroData { HeroId = 2 };
        (config._Heros, config._HerosInShop) = (new[] { new HeroData { HeroId = 1 }, warrior }, new[] { new HeroShopData { HeroId = 2 } });
        Assert.Same(warrior, config.GetHeroData(2));
        // GetHeroData returns the stored instance for a known id; an unknown id such as 9 gives an
        // object with HeroId 0 rather than null, and the shop lookup behaves the same.
        Assert.Equal(new[] { 0, 2, 0 }, new[] { config.GetHeroData(9).HeroId, config.GetHeroShopData(2).HeroId, config.GetHeroShopData(9).HeroId });

        var sprites = Add<SpriteManager>("Sprites");
        var c = new[] { "0", "3", "4" }.Select(n => new HeroAnimation { _AnimationController = new RuntimeAnimatorController(n) }).ToArray();
        (sprites._DefaultHeroAnimation, sprites._HeroIdList, sprites._OverrideHeroAnimations) = (c[0], new[] { 3, 4 }, c.Skip(1).ToArray());
        // Id 0 gives the default controller; 4 is at index 1 of _HeroIdList and gives override 1,
        // the controller named 4; 7 is in neither and gives null.
        Assert.Equal(new[] { c[0]._AnimationController, c[2]._AnimationController, null }, new[] { 0, 4, 7 }.Select(sprites.GetHeroAnimator));
    }

    [Fact]
    public void SamplesAndToolsDoTheirJobs()
    {
        // Cubes come every 0.09 s with the trigger at x = 10, and two cubes exist after twelve
        // frames.
        var spawner = Add<CubeSpawner>("Spawner");
        (spawner.CubePrefab, spawner.Interval) = (GameObject.CreateAsset("Cube").AddComponent<BoxCollider>().transform, 0.09f);
        var killer = Add<BoxCollider>("Killer");
        (killer.isTrigger, killer.transform.position) = (true, new Vector3(10, 0, 0));
        killer.gameObject.AddComponent<CubeKiller>();
        Engine.Frames(12);
        var cubes = Engine.FindAll<BoxCollider>().Where(b => b.name == "Cube(Clone)").ToList();
        Assert.Equal(2, cubes.Count);
        // Moving the trigger to the origin is expected to destroy both cubes within one frame.
        killer.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.True(cubes.All(b => !b));

        Add<Example>("Example");
        Engine.Frame();
        // Engine.Click returns false when no button of that name exists, so both buttons must be
        // on screen.
        Assert.True(Engine.Click("StartLevel") && Engine.Click("FinishLevel"));
        // Analytics events in order: the sample's start-up pair, then one per click.
        Assert.Equal(new[] { "Start app key App Store", "SetLogEnabled True", "StartLevel your level name", "FinishLevel your level name" }, Umeng.Analytics.Events);

        Add<TouchView>("Touches");
        Input.touches = new[] { new Touch { fingerId = 3, position = new Vector2(10, 20) }, new Touch { fingerId = 4, position = new Vector2(30.5f, 40) } };
        Engine.Frame();
        // One GUI box per touch: finger id, touch index, then the position with one decimal.
        Assert.Collection(GUI.Boxes, b => Assert.StartsWith("[3] #0 [10.0,20.0]", b), b => Assert.StartsWith("[4] #1 [30.5,40.0]", b));

        Add<SpriteBug>("Bug")._Prefabs = new[] { GameObject.CreateAsset("SpriteA"), GameObject.CreateAsset("SpriteB") };
        Find<SpriteBug>("Bug").TestSpriteB(3);
        var copies = Engine.AllObjects().Where(g => g.name == "SpriteB(Clone)").ToList();
        // TestSpriteB(3) places three copies of the second prefab in a row at y = 1, one unit
        // apart.
        Assert.Equal(new[] { new Vector3(0, 1), new Vector3(1, 1), new Vector3(2, 1) }, copies.Select(g => g.transform.position));
        Engine.Wait(0.9f);
        Assert.True(copies.All(g => g));
        Engine.Wait(0.2f);
        // The copies outlive 0.9 s and are gone by 1.1 s.
        Assert.True(copies.All(g => !g));

        var mover = Add<Animator>("Mover");
        // ExtensionTest is expected to move the animator from Idle into Move within three frames
        // and on to MoveBack within six more.
        mover.runtimeAnimatorController = new RuntimeAnimatorController("Mover").State("Idle", 1).State("Move", 0.1f).State("MoveBack", 1);
        mover.gameObject.AddComponent<ExtensionTest>();
        Engine.Frames(3);
        Assert.True(mover.GetCurrentAnimatorStateInfo(0).IsName("Move"));
        Engine.Frames(6);
        Assert.True(mover.GetCurrentAnimatorStateInfo(0).IsName("MoveBack"));

        var (temp, bin) = (new[] { new GameObject("TempA"), new GameObject("TempB") }, Add<RecycleBin>("Bin"));
        bin.TempObjects = temp;
        Engine.Frame();
        // One frame after TempObjects is set, the bin has destroyed each of them and itself.
        Assert.True(temp[0] == null && temp[1] == null && bin == null);
    }

    [Fact]
    public void PureHelpersConvertFormatAndBucket()
    {
        // Text that does not parse, the empty string and null all fall back to the given default:
        // 42 parses, while "x", "" and null give 5, 9 and 7.
        Assert.Equal(new[] { 42, 5, 9, 7 }, new[] { StringToType<int>("42"), StringToType("x", 5), StringToType("", 9), StringToType<int>(null, 7) });
        // "Yes" and "2" both read as true; "no" reads as false.
        Assert.Equal(new[] { true, true, false }, new[] { "Yes", "2", "no" }.Select(v => StringToType<bool>(v)));
        // For a string target an empty input comes back as "" and the default is not used.
        Assert.Equal((1.5f, "", 3.0), (StringToType<float>("1.5"), StringToType("", "default"), StringToType("1", 3.0)));
        // Seconds are truncated and hours do not wrap: 3725.9 is 1 h 2 min 5 s, and 90000 s is 25
        // hours.
        Assert.Equal("01:02:05 25:00:00", TimeTools.FormatTimeHHMMSS(3725.9f) + " " + TimeTools.FormatTimeHHMMSS(90000));
        // Both divide their argument by 100 and drop the remainder: 250 gives 2, 1234 gives 12.
        Assert.Equal("SCORE/2 FirstBlood/12", AppLoggerConfigs.Events.ScoreEvent(250) + " " + AppLoggerConfigs.Items.FirstBlood(1234));

        var logger = AppLogger.Instance;
        // Both numbers are padded to two digits.
        Assert.Equal("level.03.07", logger.Level(3, 7));
        logger.StartLevel(3, 7);
        logger.FinishLevel();
        // An empty level name is logged as level.99.00, and FailLevel reuses the last started
        // name.
        logger.StartLevel("");
        logger.FailLevel();
        foreach (var score in new[] { 0, 9, 37, 149, 150 }) logger.BestScoreEvent(score);
        // Skip(1) leaves out the event recorded before these calls. Best-score buckets are named
        // by the bound the score is under: 0 and 9 are under 10, 37 under 40, 149 under 150, and
        // 150 itself falls in 150plus.
        Assert.Equal(new[] { "StartLevel level.03.07", "FinishLevel level.03.07", "StartLevel level.99.00", "FailLevel level.99.00",
            "BestScore010", "BestScore010", "BestScore040", "BestScore150", "BestScore150plus" }, Umeng.Analytics.Events.Skip(1));
    }
}
