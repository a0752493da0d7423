/*
 * The Game scene: the GameScene control with its hero, stage setups (theme, level of platforms,
 * secret path), pop-up prefabs and music; the counter, camera, game pad, game UI, spawners,
 * wrap-around boundaries, stage layers and a random text.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GameSceneBuilder
{
    /// <summary>
    /// Most heights in the scene come from this value. The hero and the ground pickups sit at
    /// GROUND_Y + 0.4 = -1.1, the tree at -1.2, and the level origin at GROUND_Y - 1.5 = -3.0.
    /// </summary>
    const float GROUND_Y = -1.5f;

    /// <summary>
    /// Builds the scene in one pass. The GameScene control gets its prefabs and stage setups first,
    /// then the counter, camera, canvas UI, spawners, boundaries, stage layers and text are made.
    /// </summary>
    public static void Build()
    {
        var scene = SceneBuilder.Node("GameScene").AddComponent<GameScene>();
        scene._PlayBGMOnLoad = true;
        // The list holds seven entries: every MusicEnum member except NULL and HOME.
        scene._BGMList = new[] { MusicEnum.GAME_1, MusicEnum.GAME_2, MusicEnum.GAME_3, MusicEnum.GAME_4, MusicEnum.BOSS, MusicEnum.XMAS, MusicEnum.XMAS_BOSS };
        scene._HeroPrefab = Prefabs.Hero();
        scene._HeroPosition = SceneBuilder.Node("HeroPosition", null, 0, GROUND_Y + 0.4f).transform;
        // Creates four stage setups. Each gets its own indexed theme and level ("Theme0" to
        // "Theme3", "Level0" to "Level3") and a separately built secret path of the same shape.
        scene._SceneSetups = new SceneSetup[4];
        for (int i = 0; i < scene._SceneSetups.Length; i++)
        {
            scene._SceneSetups[i] = new SceneSetup { _Theme = Theme(i), _Level = Level(i), _SecretPath = SecretPath() };
        }
        scene._PauseUIPrefab = PauseUI();
        scene._RetryUIPrefab = RetryUI();
        scene._ResultUIPrefab = ResultUI();

        SceneBuilder.Node("GameCounter").AddComponent<GameCounter>();

        var camera = SceneBuilder.Node("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        // Sets z to -10 after the node is made at x 0, y 0. The camera then looks along +z toward
        // the content, which is laid out by x and y.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();

        var canvas = SceneBuilder.UINode("Canvas", null).transform;
        GamePad(canvas);
        // The target field is named by a string here, so the name must match the field in
        // GameScene as written.
        scene.Set("_activeGamePlayUI", GamePlayUI(canvas));

        // Gives five spawn positions: x ±4 at ground level (y -1.1), x ±3.5 at y 0.4, and one at
        // (0, 1.9). Set returns something it can be called on again, so both settings chain.
        Spawner<PickupSpawner>("PickupSpawner", new[] { ActorType.PICKUP }, new Vector2(-4, GROUND_Y + 0.4f), new Vector2(4, GROUND_Y + 0.4f),
            new Vector2(-3.5f, 0.4f), new Vector2(3.5f, 0.4f), new Vector2(0, 1.9f)).Set("_SpawnOnStart", true).Set("_RespawnDelay", 1f);
        // Gives two positions: (-5, -1.1) on the ground and (5, 0.4) higher up on the other side.
        Spawner<ShadowKillerSpawner>("ShadowKillerSpawner", new[] { ActorType.PICKUP_SHADOW_KILLER }, new Vector2(-5, GROUND_Y + 0.4f), new Vector2(5, 0.4f));
        // Gets two regular types and one special type. _SpecialRate is set to 0.3 for the special
        // type.
        var timed = Spawner<TimedSpawner>("TimedSpawner", new[] { ActorType.PICKUP_TREASURE, ActorType.PORTAL }, new Vector2(0, GROUND_Y + 0.5f), new Vector2(-2, 1.9f));
        timed._SpecialTypes = new[] { ActorType.PICKUP_BONUS_TREASURE };
        timed._SpecialRate = 0.3f;

        // Side -1 gives LeftBoundary at x -6.5 and side 1 gives RightBoundary at x 6.5. Each box
        // is 1 wide and 40 tall, so the right zone covers x 6.0 to 7.0, starting where the widest
        // platforms (x ±6) end.
        foreach (var side in new[] { -1, 1 })
        {
            var zone = SceneBuilder.Node(side < 0 ? "LeftBoundary" : "RightBoundary", null, side * 6.5f, 0);
            var box = zone.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1, 40);
            box.isTrigger = true;
            zone.AddComponent<BoundaryZone>();
        }

        var stage = SceneBuilder.Node("Stage").AddComponent<StageControl>();
        // Makes three layer sprites, "Layer0" to "Layer2", under Stage at y -3, -2 and -1. A start
        // index of 1 picks Layer1 at y -2.
        stage._Layers = new Transform[3];
        for (int i = 0; i < stage._Layers.Length; i++)
        {
            stage._Layers[i] = Sprite("Layer" + i, stage.transform, 0, -3 + i).transform;
        }
        stage._StartLayerIndex = 1;

        var text = SceneBuilder.Node("RandomText", null, 0, 3);
        text.AddComponent<TextMesh>();
        text.AddComponent<RandomText>()._Texts = new[] { "Run!", "Jump!", "Don't stop!" };
    }

    /// <summary>
    /// Adds one child "Position" node per given point under the spawner node, then adds the
    /// component and sets its spawn types. The params array allows any number of points.
    /// </summary>
    static T Spawner<T>(string name, ActorType[] types, params Vector2[] positions) where T : Spawner
    {
        var go = SceneBuilder.Node(name);
        foreach (var position in positions)
        {
            SceneBuilder.Node("Position", go.transform, position.x, position.y);
        }
        var spawner = go.AddComponent<T>();
        spawner._SpawnTypes = types;
        return spawner;
    }

    /// <summary>Background art: two clouds, a tree that takes a random place and a rock below ground.</summary>
    static GameObject Theme(int index)
    {
        var theme = SceneBuilder.Asset("Theme" + index);
        // Places the two clouds at x -2 (i = 0) and x 2 (i = 1), both at y 3.5.
        for (int i = 0; i < 2; i++)
        {
            var cloud = Sprite("Cloud", theme.transform, -2 + 4 * i, 3.5f);
            cloud.AddComponent<Cloud>();
            cloud.AddComponent<SceneAutoOrder>();
        }
        var tree = Sprite("Tree", theme.transform, 0, GROUND_Y + 0.3f).AddComponent<SceneDecoration>();
        tree._RandomX = true;
        tree._RandomPositionMin = new Vector2(-5, 0);
        tree._RandomPositionMax = new Vector2(5, 0);
        tree._HideInUnderground = true;
        var rock = Sprite("Rock", theme.transform, 2, -3).AddComponent<SceneDecoration>();
        rock._HideInUnderground = true;
        return theme;
    }

    /// <summary>
    /// Used for every visible piece built here: clouds, layers, platforms and ledges. The blank
    /// sprite takes the node's name.
    /// </summary>
    static GameObject Sprite(string name, Transform parent, float x, float y)
    {
        var go = SceneBuilder.Node(name, parent, x, y);
        go.AddComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Blank(name);
        return go;
    }

    /// <summary>Four rows of platforms with gaps to jump through, laid on the grid by PlatformBuilder.Build.</summary>
    static PlatformBuilder Level(int index)
    {
        var level = SceneBuilder.Asset("Level" + index);
        var builder = level.AddComponent<PlatformBuilder>();
        // The origin sits at y -3.0. Each grid cell is 1 unit wide and 1.5 tall.
        builder._Origin = new Vector2(0, GROUND_Y - 1.5f);
        builder._GridSize = new Vector2(1, 1.5f);
        builder._TotalRows = 4;
        builder._StartRow = 0;
        // Each row lists left and right edges in pairs. Row 0 is one platform from -6 to 6. Row 1
        // is two platforms, -6 to -1 and 1 to 6. Row 2 is one platform, -3 to 3. Row 3 is -6 to
        // -1.5 and 1.5 to 6. Every array needs an even length.
        float[][] rows = { new[] { -6f, 6f }, new[] { -6f, -1f, 1f, 6f }, new[] { -3f, 3f }, new[] { -6f, -1.5f, 1.5f, 6f } };
        for (int row = 0; row < rows.Length; row++)
        {
            for (int i = 0; i < rows[row].Length; i += 2)
            {
                // Passes row + 1, so the four rows become grid rows 1 to 4. Items i and i + 1 are
                // read as one left/right pair.
                Platform(level.transform, row + 1, rows[row][i], rows[row][i + 1], builder._GridSize);
            }
        }
        // Runs only after every platform exists under the level, so Build sees all of them.
        builder.Build();
        return builder;
    }

    static void Platform(Transform level, int row, float left, float right, Vector2 grid)
    {
        // Created at 0, 0. Its real place is held in the grid values set below.
        var go = Sprite("Platform", level, 0, 0);
        go.tag = "Platform";
        var platform = go.AddComponent<Platform>();
        // The grid x is the right edge divided by the cell width, not the centre. For example, the
        // platform from -6 to -1 gets x -1.
        platform.PositionInGrid = new Vector2(right / grid.x, row);
        // Width is counted in cells and height is fixed at 0.2 cells. For -6 to -1 this gives a
        // size of (5, 0.2).
        platform.Size = new Vector2((right - left) / grid.x, 0.2f);
        // Converts cells back to units. (5, 0.2) times the grid (1, 1.5) gives a collider 5 wide
        // and 0.3 tall.
        go.AddComponent<BoxCollider2D>().size = new Vector2(platform.Size.x * grid.x, platform.Size.y * grid.y);
    }

    /// <summary>A hidden ledge above the top row: its trigger on the middle platform opens it.</summary>
    static SecretPath SecretPath()
    {
        var root = SceneBuilder.Asset("SecretPath");
        var path = root.AddComponent<SecretPath>();
        // The ledge sits at y 4.35 with a 3 × 0.3 collider. It carries the same "Platform" tag as
        // the level's platforms.
        path._OpenGroup = Sprite("SecretLedge", root.transform, 0, 4.35f);
        var ledge = path._OpenGroup.AddComponent<BoxCollider2D>();
        ledge.size = new Vector2(3, 0.3f);
        path._OpenGroup.tag = "Platform";
        // The closed group is an empty node, and there are no block groups.
        path._CloseGroup = SceneBuilder.Node("Closed", root.transform);
        path._BlockGroups = new GameObject[0];
        path._PathCover = Sprite("PathCover", root.transform, 0, 5).GetComponent<SpriteRenderer>();
        // A 1 × 0.4 trigger at local (0, 0.2). _MinOpenCount is 2, and the trigger and the path
        // point at each other.
        var trigger = SceneBuilder.Node("SecretTrigger", root.transform, 0, 0.2f);
        var box = trigger.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1, 0.4f);
        box.isTrigger = true;
        var pathTrigger = trigger.AddComponent<SecretPathTrigger>();
        pathTrigger._SecretPath = path;
        pathTrigger._MinOpenCount = 2;
        path._pathTrigger = new[] { pathTrigger };
        // A 3 × 1 trigger at y 5, the same height as the path cover. It is also linked back to the
        // same path.
        var space = SceneBuilder.Node("SecretSpace", root.transform, 0, 5);
        var spaceBox = space.AddComponent<BoxCollider2D>();
        spaceBox.size = new Vector2(3, 1);
        spaceBox.isTrigger = true;
        space.AddComponent<SecretSpaceTrigger>()._SecretPath = path;
        return path;
    }

    static void GamePad(Transform canvas)
    {
        var pad = SceneBuilder.UINode("GamePad", canvas);
        var move = SceneBuilder.UINode("MoveButtonArea", pad.transform);
        var jump = SceneBuilder.UINode("JumpButtonArea", pad.transform);
        // The left and right buttons go under the move area and the jump button under the jump
        // area. Each button gets a separate blank sprite for its normal and pressed state.
        var gamePad = pad.AddComponent<GamePad>();
        gamePad._MoveButtonArea = move.GetComponent<RectTransform>();
        gamePad._JumpButtonArea = jump.GetComponent<RectTransform>();
        gamePad._LeftButton = SceneBuilder.Picture(move.transform, "LeftButton", "Left");
        gamePad._RightButton = SceneBuilder.Picture(move.transform, "RightButton", "Right");
        gamePad._JumpButton = SceneBuilder.Picture(jump.transform, "JumpButton", "Jump");
        gamePad._LeftButtonNormalState = UnityEngine.Sprite.Blank("Left");
        gamePad._LeftButtonPressedState = UnityEngine.Sprite.Blank("LeftPressed");
        gamePad._RightButtonNormalState = UnityEngine.Sprite.Blank("Right");
        gamePad._RightButtonPressedState = UnityEngine.Sprite.Blank("RightPressed");
        gamePad._JumpButtonNormalState = UnityEngine.Sprite.Blank("Jump");
        gamePad._JumpButtonPressedState = UnityEngine.Sprite.Blank("JumpPressed");
    }

    /// <summary>
    /// Starts switched on. Only highlightedSprite is set in the on and off sprite states.
    /// </summary>
    static ToggleButton Toggle(Transform parent, string name)
    {
        var toggle = SceneBuilder.Control<ToggleButton>(parent, name);
        toggle.isOn = true;
        toggle._OnState = new SpriteState { highlightedSprite = UnityEngine.Sprite.Blank(name + "On") };
        toggle._OffState = new SpriteState { highlightedSprite = UnityEngine.Sprite.Blank(name + "Off") };
        return toggle;
    }

    static UIBase GamePlayUI(Transform canvas)
    {
        var ui = SceneBuilder.UINode("GamePlayUI", canvas);
        SceneBuilder.Label(ui.transform, "MoneyText");
        Toggle(ui.transform, "PlayToggle");
        Toggle(ui.transform, "RecordButton");
        SceneBuilder.Label(ui.transform, "RecordingMark");
        var panel = SceneBuilder.UINode("PausePanel", ui.transform);
        SceneBuilder.Button(panel.transform, "ReplayButton");
        SceneBuilder.Button(panel.transform, "GoHomeButton");
        // Only the pause panel's Animator is wired into GamePlayUI directly. The labels, toggles
        // and buttons are left as named children.
        var gamePlay = ui.AddComponent<GamePlayUI>();
        gamePlay._PauseAnimator = panel.AddComponent<Animator>();
        // Three states: Idle lasts 1, Pause and Resume last 0.3 each.
        gamePlay._PauseAnimator.runtimeAnimatorController = new RuntimeAnimatorController("PausePanel").State("Idle", 1f).State("Pause", 0.3f).State("Resume", 0.3f);
        // Set to unscaled time, so the pause panel's animation is not slowed by a change of the
        // time scale.
        gamePlay._PauseAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        return gamePlay;
    }

    /// <summary>
    /// Each child name ending in "Button" becomes a button and any other name becomes a label. For
    /// example, "RetryByAdsButton" is a button and "PriceText" is a label. The root is an asset, so
    /// it gets its own RectTransform.
    /// </summary>
    static GameObject PopUp(string name, params string[] children)
    {
        var root = SceneBuilder.Asset(name);
        root.AddComponent<RectTransform>();
        foreach (var child in children)
        {
            if (child.EndsWith("Button"))
            {
                SceneBuilder.Button(root.transform, child);
            }
            else
            {
                SceneBuilder.Label(root.transform, child);
            }
        }
        return root;
    }

    static UIBase PauseUI()
    {
        return PopUp("PauseGameUI", "ResumeButton", "ReplayButton", "GoHomeButton", "MoneyText").AddComponent<PauseGameUI>();
    }

    static UIBase RetryUI()
    {
        return PopUp("RetryUI", "PriceText", "MoneyText", "RetryByMoneyButton", "RetryByAdsButton", "CloseButton").AddComponent<RetryUI>();
    }

    static UIBase ResultUI()
    {
        var root = PopUp("ResultUI", "ScoreText", "BestScoreText", "MoneyText", "GoHomeButton", "ReplayButton", "ShareButton", "AppStoreButton", "GooglePlayButton");
        var result = root.AddComponent<ResultUI>();
        result._NewRecordMark = SceneBuilder.Picture(root.transform, "NewRecordMark");
        SceneBuilder.Label(result._NewRecordMark.transform, "NewRecordText", "new record!");
        // Finds the two store buttons that PopUp made, using the same strings passed above.
        // Renaming either one in the list breaks this lookup.
        result._AppStoreButton = root.transform.Find("AppStoreButton").GetComponent<Button>();
        result._GooglePlayButton = root.transform.Find("GooglePlayButton").GetComponent<Button>();
        result._RewardPanel = SceneBuilder.UINode("RewardPanel", root.transform);
        SceneBuilder.Label(result._RewardPanel.transform, "CoinText");
        SceneBuilder.Button(result._RewardPanel.transform, "MoreCoinByAdsButton");
        // The reward panel holds a coin label, an ads button and two separate border pictures, one
        // for the reward with ads and one without.
        result._RewardWithAdsBorder = SceneBuilder.Picture(result._RewardPanel.transform, "RewardWithAdsBorder");
        result._RewardWithoutAdsBorder = SceneBuilder.Picture(result._RewardPanel.transform, "RewardWithoutAdsBorder");
        result._PlaybackPanel = SceneBuilder.UINode("PlaybackPanel", root.transform);
        SceneBuilder.Button(result._PlaybackPanel.transform, "PlaybackButton");
        SceneBuilder.Picture(result._PlaybackPanel.transform, "Thumbnail");
        return result;
    }
}
