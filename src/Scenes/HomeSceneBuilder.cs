/*
 * The Home scene: the HomeScene control playing the home music, and a canvas with the home screen
 * (active) and the ranking, shop and stage selection windows (inactive until opened), their
 * children named as the UI classes look them up.
 */
using UnityEngine;
using UnityEngine.UI;

public static class HomeSceneBuilder
{
    /// <summary>
    /// Creates seven stage buttons, "Stage0" to "Stage5" and "Stage100". The ids are not
    /// contiguous, so at index 6 the StageId is 100.
    /// </summary>
    static readonly int[] STAGE_IDS = { 0, 1, 2, 3, 4, 5, 100 };
    const int SHOP_SLOTS = 5;

    public static void Build()
    {
        var scene = SceneBuilder.Node("HomeScene").AddComponent<HomeScene>();
        scene._PlayBGMOnLoad = true;
        scene._BGMList = new[] { MusicEnum.HOME };

        var canvas = SceneBuilder.UINode("Canvas", null).transform;
        // Each UI is stored into a HomeScene field named by string. Only HomeUI is created active;
        // the other three pass false to UINode.
        scene.Set("_activeHomeUI", HomeUI(canvas));
        scene.Set("_activeRankingUI", RankingUI(canvas));
        scene.Set("_activeShopUI", ShopUI(canvas));
        scene.Set("_gameModeUI", GameModeUI(canvas));
    }

    static UIBase HomeUI(Transform canvas)
    {
        var ui = SceneBuilder.UINode("HomeUI", canvas);
        SceneBuilder.Label(ui.transform, "VersionText");
        // Creates five plain buttons from the names, in order, under HomeUI.
        foreach (var name in new[] { "PlayButton", "RankingButton", "ShopButton", "GameCenterButton", "MessageCenterButton" })
        {
            SceneBuilder.Button(ui.transform, name);
        }
        var sound = SceneBuilder.Control<ToggleButton>(ui.transform, "SoundButton");
        // Starts switched on here. The saved sound setting is not read in this builder.
        sound.isOn = true;
        sound._OnState = new SpriteState { highlightedSprite = Sprite.Blank("SoundOn") };
        sound._OffState = new SpriteState { highlightedSprite = Sprite.Blank("SoundOff") };
        return ui.AddComponent<HomeUI>();
    }

    static UIBase RankingUI(Transform canvas)
    {
        var ui = SceneBuilder.UINode("RankingUI", canvas, false);
        SceneBuilder.Button(ui.transform, "CloseButton");
        // Creates five labels, one per ranking value, all directly under RankingUI.
        foreach (var name in new[] { "CoinText", "ShadowKillerText", "BossText", "ShadowText", "KilledText" })
        {
            SceneBuilder.Label(ui.transform, name);
        }
        return ui.AddComponent<RankingUI>();
    }

    static UIBase ShopUI(Transform canvas)
    {
        var ui = SceneBuilder.UINode("ShopUI", canvas, false);
        SceneBuilder.Button(ui.transform, "CloseButton");
        SceneBuilder.Label(ui.transform, "MoneyText");
        SceneBuilder.Control<NavigateButton>(ui.transform, "LeftButton");
        SceneBuilder.Control<NavigateButton>(ui.transform, "RightButton");
        var scroll = SceneBuilder.UINode("ScrollAreaPanel", ui.transform);
        scroll.AddComponent<ScrollRect>();
        // Creates five empty base positions, "Slot0" to "Slot4", under the scroll panel. ShopUI
        // receives them together with the item prefab.
        var slots = new Transform[SHOP_SLOTS];
        for (int i = 0; i < SHOP_SLOTS; i++)
        {
            slots[i] = SceneBuilder.UINode("Slot" + i, scroll.transform).transform;
        }
        var shop = ui.AddComponent<ShopUI>();
        shop._HeroItemBasePositions = slots;
        shop._HeroItemPrefab = HeroShopItemPrefab();
        return shop;
    }

    static HeroShopItem HeroShopItemPrefab()
    {
        // The item prefab is an asset, not a UINode, so it needs its own RectTransform. The unlock
        // effect is a second asset that holds only a RectTransform.
        var root = SceneBuilder.Asset("HeroShopItem");
        root.AddComponent<RectTransform>();
        var item = root.AddComponent<HeroShopItem>();
        item._CellImage = SceneBuilder.Picture(root.transform, "Cell");
        item._CellLockedSprite = Sprite.Blank("CellLocked");
        item._CellUnlockedSprite = Sprite.Blank("CellUnlocked");
        item._HeroImage = SceneBuilder.Picture(root.transform, "HeroImage");
        // The hero image carries its own Animator, separate from the cell picture.
        item._HeroAnimator = item._HeroImage.gameObject.AddComponent<Animator>();
        item._Price = SceneBuilder.Label(root.transform, "Price");
        item._UnlockButton = SceneBuilder.Button(root.transform, "UnlockButton");
        item._SelectButton = SceneBuilder.Button(root.transform, "SelectButton");
        item._SelectedMark = SceneBuilder.Label(root.transform, "SelectedMark", "selected").gameObject;
        var effect = SceneBuilder.Asset("UnlockEffect");
        effect.AddComponent<RectTransform>();
        item._UnlockEffectPrefab = effect;
        return item;
    }

    static UIBase GameModeUI(Transform canvas)
    {
        var ui = SceneBuilder.UINode("GameModeUI", canvas, false);
        // Builds one item per stage id. Its score, cover and unlock labels are children of that
        // stage's button, not of the window.
        var stages = new GameModeUI.StageItem[STAGE_IDS.Length];
        for (int i = 0; i < STAGE_IDS.Length; i++)
        {
            var button = SceneBuilder.Button(ui.transform, "Stage" + STAGE_IDS[i]);
            stages[i] = new GameModeUI.StageItem
            {
                StageId = STAGE_IDS[i],
                StageButton = button,
                ScoreText = SceneBuilder.Label(button.transform, "ScoreText"),
                Cover = SceneBuilder.Picture(button.transform, "Cover"),
                UnlockText = SceneBuilder.Label(button.transform, "UnlockText"),
            };
            // The unlock text starts hidden on every stage.
            stages[i].UnlockText.gameObject.SetActive(false);
        }
        var gameMode = ui.AddComponent<GameModeUI>();
        // Created after the stage buttons, so it comes last among the window's children.
        gameMode._CloseButton = SceneBuilder.Button(ui.transform, "CloseButton");
        gameMode._Stages = stages;
        return gameMode;
    }
}
