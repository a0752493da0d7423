// The parts no scene holds, each run once under the stand-in engine: commands, animator behaviours,
// localization, buttons, timers, pooling, render queues, platforms, factories and lookups, the
// samples and tools, and the pure helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    class Observer : IGIIEventObserverEx, IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        public IList<string> InterestedEvents { get; }
        public Observer(params string[] names) { InterestedEvents = names; ZALVINORControlCenter.Instance.RegisterEventObserverEx(this); }
        public bool OnEvent(IGIIEvent e) { Seen.Add(e.Name + ":" + e.Body); return true; }
        public void Dispose() => ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);
    }

    class Probe : Actor
    {
        public readonly List<string> Calls = new List<string>();
        public override void OnEnterAnimationState(Animator a, string state) => Calls.Add("enter " + state);
        public override void OnExitAnimationState(Animator a, string state) => Calls.Add("exit " + state);
    }

    static string Log(Action act)
    {
        var (was, err, log) = (Debug.logger.logEnabled, Console.Error, new StringWriter());
        Debug.logger.logEnabled = true;
        Console.SetError(log);
        try { act(); } finally { Console.SetError(err); Debug.logger.logEnabled = was; }
        return log.ToString();
    }

    static HeroAnimationState Hero(string state, bool exit = false) => new HeroAnimationState { _StateName = state, _FireExitEvent = exit };
    static ZALVINORControlCenter Center => ZALVINORControlCenter.Instance;

    [Fact]
    public void UICommandsAreRegisteredAtStart()
    {
        bool stale = false;
        Center.RegisterCommand(UICommands.SHOW_MAIN_UI, e => new ZALVINORSimpleCommand("stale", () => stale = true));
        Center.RegisterCommand(UICommands.CLOSE_CURRENT_MAIN_UI, e => new ZALVINORSimpleCommand("stale", () => stale = true));
        StartGame();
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
        Assert.True(music.isPlaying);

        Center.ExecuteCommand(GamePlayCommands.COMMAND_GAME_PAUSE);
        Assert.False(music.isPlaying);
        Center.ExecuteCommand(GamePlayCommands.COMMAND_GAME_RESUME);
        Assert.True(music.isPlaying);
        Center.ExecuteCommand(GamePlayCommands.COMMAND_NEW_GAME);
        Assert.False(music.isPlaying);
        Assert.Equal(MusicEnum.NULL, AudioController.Instance.CurrentBGM);
    }

    [Fact]
    public void AnimationStatesReportToTheHeroEventsAndToTheirActor()
    {
        using var seen = new Observer(HeroAnimationState.HERO_ANIMATION_ENTER_EVENT, HeroAnimationState.HERO_ANIMATION_EXIT_EVENT);
        new GameObject("Hero").AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("Hero")
            .State("Born", 0.1f, "Idle", null, Hero("Born", exit: true)).State("Idle", 1, null, null, Hero("Idle"));
        Engine.Frames(6);
        Assert.Equal(new[] { "Event.Hero.Animation.Enter:Born", "Event.Hero.Animation.Exit:Born", "Event.Hero.Animation.Enter:Idle" }, seen.Seen);

        RuntimeAnimatorController Actor(bool inParent) => new RuntimeAnimatorController("Actor")
            .State("Born", 0.1f, "Alive", null, new ActorAnimationState { _StateName = "Born", _FireExitEvent = true, _ActorInParent = inParent })
            .State("Alive", 1, null, null, new ActorAnimationState { _StateName = "Alive", _ActorInParent = inParent });
        var own = new GameObject("Own").AddComponent<Probe>();
        own.gameObject.AddComponent<Animator>().runtimeAnimatorController = Actor(false);
        var parent = new GameObject("Parent").AddComponent<Probe>();
        var body = new GameObject("Body");
        body.transform.SetParent(parent.transform);
        body.AddComponent<Animator>().runtimeAnimatorController = Actor(true);
        Engine.Frames(6);

        Assert.Equal(new[] { "enter Born", "exit Born", "enter Alive" }, own.Calls);
        Assert.Equal(new[] { "enter Born", "exit Born", "enter Alive" }, parent.Calls);
    }

    [Fact]
    public void LocalizedImageAndButtonTakeTheSystemLanguagesSprites()
    {
        Sprite old = Sprite.Blank("old"), en = Sprite.Blank("en"), zh = Sprite.Blank("zh"), zhDown = Sprite.Blank("zh-down");
        (Image, Button) Localized(string name)
        {
            var picture = new GameObject(name + "Picture").AddComponent<Image>();
            picture.sprite = old;
            var image = picture.gameObject.AddComponent<ZALVINORAutoLocalizationImage>();
            image._localizedTextures[0].Resource = en;
            image._localizedTextures[1].Resource = zh;
            var go = new GameObject(name + "Button");
            var button = go.AddComponent<Button>();
            button.targetGraphic = go.AddComponent<Image>();
            button.image.sprite = old;
            button.spriteState = new SpriteState { pressedSprite = old };
            var localized = go.AddComponent<ZALVINORAutoLocalizationButton>();
            localized._localizedTextures[0].Resource = new ButtonSprites { NormalSprite = en };
            localized._localizedTextures[1].Resource = new ButtonSprites { NormalSprite = zh, PressedSprite = zhDown };
            return (picture, button);
        }
        try
        {
            Application.systemLanguage = SystemLanguage.ChineseSimplified;
            var (picture, button) = Localized("Chinese");
            Engine.Frame();
            Assert.Same(zh, picture.sprite);
            Assert.Same(zh, button.image.sprite);
            Assert.Same(zhDown, button.spriteState.pressedSprite);

            Application.systemLanguage = SystemLanguage.French;
            (picture, button) = Localized("French");
            Engine.Frame();
            Assert.Same(old, picture.sprite);
            Assert.Same(old, button.image.sprite);
            Assert.Same(old, button.spriteState.pressedSprite);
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
            var go = new GameObject("Sound");
            toggle = go.AddComponent<ToggleButton>();
            toggle.targetGraphic = go.AddComponent<Image>();
            toggle._OnState = new SpriteState { highlightedSprite = on };
            toggle._OffState = new SpriteState { highlightedSprite = off };
        });
        Assert.Same(off, toggle.image.sprite);
        Click("Sound");
        Assert.Same(on, toggle.image.sprite);
        Assert.Same(on, toggle.spriteState.highlightedSprite);
        toggle.isOn = false;
        Assert.Same(off, toggle.image.sprite);

        var nav = new GameObject("Left").AddComponent<NavigateButton>();
        var pressed = new List<bool>();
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
        Time.timeScale = 0.5f;
        var ticks = new List<string>();
        TimerBehaviour Timer(string name, bool realtime)
        {
            var t = new GameObject(name).AddComponent<TimerBehaviour>();
            (t._Interval, t._UseRealtime, t._CallOnStart, t._TimerEvent) = (0.1f, realtime, realtime, x => ticks.Add(x.name));
            return t;
        }
        var scaled = Timer("Scaled", false);
        var real = Timer("Real", true);
        Engine.Frame();
        Assert.Equal(new[] { "Real" }, ticks);
        Engine.Frames(22);
        Assert.Equal(2, ticks.Count(n => n == "Scaled"));
        Assert.Equal(5, ticks.Count(n => n == "Real"));
        Assert.Equal(0.2f, scaled.LiveTime, 3);
        Assert.Equal(0.4f, real.LiveTime, 3);

        Time.timeScale = 1;
        using var seen = new Observer(Actor.EVENT_DEAD);
        var actor = new GameObject("Mob").AddComponent<Actor>();
        var actorLife = actor.gameObject.AddComponent<TimeToLiveBehaviour>();
        var smoke = new GameObject("Smoke").AddComponent<TimeToLiveBehaviour>();
        actorLife._TimeToLive = smoke._TimeToLive = 0.2f;
        Engine.Frames(5);
        Assert.Empty(seen.Seen);
        Assert.True(smoke != null);
        Engine.Frames(10);
        Assert.Equal(new[] { Actor.EVENT_DEAD + ":" + actor }, seen.Seen);
        Assert.False(actorLife.enabled);
        Assert.True(actor != null);
        Assert.True(smoke == null);
    }

    [Fact]
    public void PoolableReturnsToThePoolAfterTheDelay()
    {
        var pooled = new GameObject("Coin").AddComponent<SimplePoolableBehaviour>();
        Engine.Frame();
        pooled.ReturnToPool(0.1f);
        Engine.Frames(3);
        Assert.True(pooled.gameObject.activeSelf);
        Engine.Frames(4);
        Assert.False(pooled.gameObject.activeSelf);
    }

    [Fact]
    public void RenderQueuesAreSetExceptDefault()
    {
        Renderer Manual(RENDER_QUEUE queue)
        {
            var renderer = new GameObject(queue.ToString()).AddComponent<SpriteRenderer>();
            var manual = renderer.gameObject.AddComponent<ManualRendererQueue>();
            (manual._RenderQueue, manual._RenderQueueOffset) = (queue, 5);
            return renderer;
        }
        var glow = Manual(RENDER_QUEUE.TRANSPARENT);
        var plain = Manual(RENDER_QUEUE.DEFAULT);
        Material top = new Material("Top"), left = new Material("Left");
        Engine.Build(() => new GameObject("Materials").AddComponent<MaterialsManager>()._MaterialConfigs = new[]
        {
            new MaterialConfig { _Materail = top, _RenderQueueConfig = new RenderQueueConfig { _RenderQueue = RENDER_QUEUE.OVERLAY, _RenderQueueOffset = -10 } },
            new MaterialConfig { _Materail = left, _RenderQueueConfig = new RenderQueueConfig { _RenderQueueOffset = 7 } },
        });
        Engine.Frame();

        Assert.Equal(3005, glow.sharedMaterial.renderQueue);
        Assert.Equal(2000, plain.sharedMaterial.renderQueue);
        Assert.Equal(3990, top.renderQueue);
        Assert.Equal(2000, left.renderQueue);
    }

    [Fact]
    public void PlatformsArePlacedOnTheirRowsAndCreatedMirroredAtRandom()
    {
        var builder = new GameObject("Level").AddComponent<PlatformBuilder>();
        (builder._Origin, builder._GridSize, builder._TotalRows) = (new Vector2(0, -5), new Vector2(2, 1.5f), 3);
        Platform Add(string name, float x, float y, float w, float h)
        {
            var p = new GameObject(name).AddComponent<Platform>();
            p.transform.SetParent(builder.transform);
            (p.PositionInGrid, p.Size) = (new Vector2(x, y), new Vector2(w, h));
            return p;
        }
        var low = Add("Low", 2, 1, 2, 1);
        var high = Add("High", 1, 3, 1, 2);
        var beyond = Add("Beyond", 0, 4, 1, 1);
        builder.Build();
        Assert.Equal("Row1", low.transform.parent.name);
        Assert.Equal(new Vector3(2, -4.25f, 0), low.transform.position);
        Assert.Equal("Row3", high.transform.parent.name);
        Assert.Equal(new Vector3(1, -2f, 0), high.transform.position);
        Assert.Same(builder.transform, beyond.transform.parent);

        GameObject Prefab(string name) => GameObject.CreateAsset(name).AddComponent<PlatformBuilder>().gameObject;
        var control = new GameObject("Control").AddComponent<PlatformControl>();
        control._PrebuiltPlatforms = new[] { Prefab("A"), Prefab("B") };
        Assert.Equal("B(Clone)", control.CreatePlatform(1).name);
        var made = Enumerable.Range(0, 20).Select(_ => control.CreatePlatform(-1)).ToList();
        Assert.Equal(new[] { "A(Clone)", "B(Clone)" }, made.Select(p => p.name).Distinct().OrderBy(n => n));
        Assert.Equal(new[] { -1f, 1f }, made.Select(p => p.transform.localScale.x).Distinct().OrderBy(x => x));
    }

    [Fact]
    public void FactoryCreatesActorsAndMobsAndLookupsFindTheirEntries()
    {
        var coin = GameObject.CreateAsset("Coin").AddComponent<Actor>().Set("_actorType", ActorType.PICKUP);
        var mobs = GameObject.CreateAsset("Mobs").AddComponent<MobGroup>();
        ActorFactory factory = null;
        Engine.Build(() =>
        {
            factory = new GameObject("Factory").AddComponent<ActorFactory>();
            factory._ActorTypeGroups = new[] { new ActorTypeGroup { Type = ActorType.PICKUP, Actors = new[] { coin } } };
            factory._MobGroupDefines = new[] { mobs };
        });
        var made = factory.CreateActor(ActorType.PICKUP);
        Assert.Equal("Coin(Clone)", made.name);
        Assert.Equal(ActorType.PICKUP, made.Type);
        Assert.True(made.gameObject.activeInHierarchy);
        Actor missing = coin;
        Assert.Contains("!! Actor Type [PORTAL] not exists !!", Log(() => missing = factory.CreateActor(ActorType.PORTAL)));
        Assert.Null(missing);
        Assert.Equal("Mobs(Clone)", factory.CreateMobGroup(0).name);

        var config = new GameObject("Config").AddComponent<DataConfig>();
        var warrior = new HeroData { HeroId = 2, Price = 100 };
        config._Heros = new[] { new HeroData { HeroId = 1 }, warrior };
        config._HerosInShop = new[] { new HeroShopData { HeroId = 2 } };
        Assert.Same(warrior, config.GetHeroData(2));
        Assert.Equal(0, config.GetHeroData(9).HeroId);
        Assert.Equal(2, config.GetHeroShopData(2).HeroId);
        Assert.Equal(0, config.GetHeroShopData(9).HeroId);

        var sprites = new GameObject("Sprites").AddComponent<SpriteManager>();
        var (c0, c3, c4) = (new RuntimeAnimatorController("0"), new RuntimeAnimatorController("3"), new RuntimeAnimatorController("4"));
        sprites._DefaultHeroAnimation = new HeroAnimation { _AnimationController = c0 };
        sprites._HeroIdList = new[] { 3, 4 };
        sprites._OverrideHeroAnimations = new[] { new HeroAnimation { _AnimationController = c3 }, new HeroAnimation { _AnimationController = c4 } };
        Assert.Same(c0, sprites.GetHeroAnimator(0));
        Assert.Same(c4, sprites.GetHeroAnimator(4));
        Assert.Null(sprites.GetHeroAnimator(7));
    }

    [Fact]
    public void SamplesAndToolsDoTheirJobs()
    {
        var cube = GameObject.CreateAsset("Cube");
        cube.AddComponent<BoxCollider>();
        var spawner = new GameObject("Spawner").AddComponent<CubeSpawner>();
        (spawner.CubePrefab, spawner.Interval) = (cube.transform, 0.09f);
        var killer = new GameObject("Killer");
        killer.transform.position = new Vector3(10, 0, 0);
        killer.AddComponent<BoxCollider>().isTrigger = true;
        killer.AddComponent<CubeKiller>();
        Engine.Frames(12);
        var cubes = Engine.FindAll<BoxCollider>().Where(c => c.name == "Cube(Clone)").ToList();
        Assert.Equal(2, cubes.Count);
        killer.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.All(cubes, c => Assert.True(c == null));
        GameObject.Destroy(spawner.gameObject);

        new GameObject("Example").AddComponent<Example>();
        Engine.Frame();
        Assert.True(Engine.Click("StartLevel"));
        Assert.True(Engine.Click("FinishLevel"));
        Assert.Equal(new[] { "Start app key App Store", "SetLogEnabled True", "StartLevel your level name", "FinishLevel your level name" }, Umeng.Analytics.Events);

        new GameObject("Touches").AddComponent<TouchView>();
        Input.touches = new[] { new Touch { fingerId = 3, position = new Vector2(10, 20) }, new Touch { fingerId = 4, position = new Vector2(30.5f, 40) } };
        Engine.Frame();
        Assert.Collection(GUI.Boxes, b => Assert.StartsWith("[3] #0 [10.0,20.0]", b), b => Assert.StartsWith("[4] #1 [30.5,40.0]", b));

        var bug = new GameObject("Bug").AddComponent<SpriteBug>();
        bug._Prefabs = new[] { GameObject.CreateAsset("SpriteA"), GameObject.CreateAsset("SpriteB") };
        bug.TestSpriteB(3);
        var copies = Engine.AllObjects().Where(g => g.name == "SpriteB(Clone)").ToList();
        Assert.Equal(new[] { new Vector3(0, 1), new Vector3(1, 1), new Vector3(2, 1) }, copies.Select(g => g.transform.position));
        Engine.Wait(0.9f);
        Assert.All(copies, g => Assert.True(g != null));
        Engine.Wait(0.2f);
        Assert.All(copies, g => Assert.True(g == null));

        using var seen = new Observer(HeroAnimationState.HERO_ANIMATION_ENTER_EVENT);
        var mover = new GameObject("Mover");
        mover.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("Mover")
            .State("Idle", 1, null, null, Hero("Idle")).State("Move", 0.1f, null, null, Hero("Move")).State("MoveBack", 1, null, null, Hero("MoveBack"));
        mover.AddComponent<ExtensionTest>();
        Engine.Frames(3);
        Assert.Equal(new[] { "Idle", "Move" }, seen.Seen.Select(s => s.Split(':')[1]));
        Engine.Frames(6);
        Assert.Equal(new[] { "Idle", "Move", "MoveBack" }, seen.Seen.Select(s => s.Split(':')[1]));

        var temp = new[] { new GameObject("TempA"), new GameObject("TempB") };
        var bin = new GameObject("Bin").AddComponent<RecycleBin>();
        bin.TempObjects = temp;
        Engine.Frame();
        Assert.All(temp, g => Assert.True(g == null));
        Assert.True(bin == null);
    }

    [Fact]
    public void PureHelpersConvertFormatAndBucket()
    {
        Assert.Equal(42, ZALVINORAppLogger.StringToType<int>("42"));
        Assert.Equal(5, ZALVINORAppLogger.StringToType("x", 5));
        Assert.Equal(9, ZALVINORAppLogger.StringToType("", 9));
        Assert.Equal(7, ZALVINORAppLogger.StringToType<int>(null, 7));
        Assert.Equal(1.5f, ZALVINORAppLogger.StringToType<float>("1.5"));
        Assert.True(ZALVINORAppLogger.StringToType<bool>("Yes"));
        Assert.True(ZALVINORAppLogger.StringToType<bool>("2"));
        Assert.False(ZALVINORAppLogger.StringToType<bool>("no"));
        Assert.Equal("", ZALVINORAppLogger.StringToType("", "default"));
        Assert.Equal(3.0, ZALVINORAppLogger.StringToType("1", 3.0));

        Assert.Equal("01:02:05", TimeTools.FormatTimeHHMMSS(3725.9f));
        Assert.Equal("25:00:00", TimeTools.FormatTimeHHMMSS(90000));
        Assert.Equal("SCORE/2", AppLoggerConfigs.Events.ScoreEvent(250));
        Assert.Equal("FirstBlood/12", AppLoggerConfigs.Items.FirstBlood(1234));

        var logger = AppLogger.Instance;
        Assert.Equal("level.03.07", logger.Level(3, 7));
        logger.StartLevel(3, 7);
        logger.FinishLevel();
        logger.StartLevel("");
        logger.FailLevel();
        foreach (var score in new[] { 0, 9, 37, 149, 150 }) logger.BestScoreEvent(score);
        Assert.Equal(new[] { "Start YOUR_UMENG_ANDROID_APP_KEY GooglePlay", "StartLevel level.03.07", "FinishLevel level.03.07",
            "StartLevel level.99.00", "FailLevel level.99.00", "BestScore010", "BestScore010", "BestScore040", "BestScore150", "BestScore150plus" },
            Umeng.Analytics.Events);
    }
}
