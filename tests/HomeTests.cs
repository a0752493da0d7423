// What the Home screen does, driven as a player would: sound toggle, ranking, shop, stage selection.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    static int Hero => Account.Inventory.HeroInBattle;
    static long Price(int hero) => DataConfig.Instance.GetHeroData(hero).Price;
    /// <summary>
    /// Shown reads all three indicators with activeInHierarchy, so an indicator under a hidden
    /// parent counts as not shown. The tuples compare element by element: (false, false, true)
    /// means only the selected mark is visible.
    /// </summary>
    static (bool UnlockButton, bool SelectButton, bool SelectedMark) Shown(int hero)
    {
        var i = Find<HeroShopItem>("Hero_" + hero);
        return (i._UnlockButton.gameObject.activeInHierarchy, i._SelectButton.gameObject.activeInHierarchy, i._SelectedMark.activeInHierarchy);
    }
    /// <summary>
    /// Says checks whether any captured log line starts with the prefix. Clear empties the captured
    /// output, so a later Says sees only lines printed after it.
    /// </summary>
    bool Says(string start) => Printed.Any(l => l.StartsWith(start));
    void Clear() => Output.GetStringBuilder().Clear();
    /// <summary>
    /// Money and Best both save after changing the account, so the values survive a Restart and are
    /// read back from storage rather than from memory.
    /// </summary>
    static void Money(long m) { Account.Inventory.AddMoney(m); Account.SaveInventory(); }
    static void Best(int level, int score)
    {
        var d = Account.GetLevel(level);
        d.UpdateScore(score);
        Account.UpdateLevelData(level, d);
        Account.SaveLevel(true);
    }

    [Fact]
    public void SoundToggleSilencesAllAudioAndIsKeptAcrossRestart()
    {
        StartGame();
        Click("SoundButton");
        // The output is cleared after sound is turned off, so only the shop open and close clicks
        // are tested for audio lines.
        Clear();
        Click("ShopButton");
        Click("CloseButton");
        Assert.False(Says("[audio]"));

        // After a restart the button must still read off and no audio may be logged, home music
        // included, which shows the setting was saved.
        Restart();
        Assert.Contains("[SoundButton] off", Screen);
        Assert.False(Says("[audio]"));

        Click("SoundButton");
        Click("ShopButton");
        Assert.Contains("[audio] UI_DEFAULT_CLICK_01", Printed);
        Restart();
        Assert.Contains("[SoundButton] on", Screen);
        Assert.Contains("[audio] HOME (music)", Printed);
    }

    [Fact]
    public void RankingShowsSavedHistoryWithBannerUntilClosed()
    {
        StartGame();
        var h = Account.History;
        h.AddCoin(12); h.AddShadowKiller(3); h.AddBoss(2); h.AddShadow(7); h.AddKilled(5);
        // The counters are saved and the game restarted before the ranking opens, so the screen
        // must show the saved values.
        Account.SaveHistory(true);
        Restart();

        Click("RankingButton");
        var screen = Screen;
        foreach (var line in new[] { "CoinText: 12", "ShadowKillerText: 3", "BossText: 2", "ShadowText: 7", "KilledText: 5" })
            Assert.Contains(line, screen);
        // Only the most recent line starting with [ads] is checked: the banner is shown when the
        // ranking opens and removed when it closes.
        Assert.StartsWith("[ads] show banner", Printed.Last(l => l.StartsWith("[ads]")));

        Click("CloseButton");
        Assert.DoesNotContain("CoinText", Screen);
        Assert.Equal("[ads] remove banner defaultBanner", Printed.Last(l => l.StartsWith("[ads]")));
    }

    [Fact]
    public void ShopShowsEveryHeroWithPriceStateAndMoney()
    {
        StartGame();
        // This picks a hero other than the one in battle among the five; for example, hero 4 gives
        // 0.
        int owned = (Hero + 1) % 5;
        Account.Inventory.PossessHero(owned);
        Money(75);
        Click("ShopButton");

        var screen = Screen;
        Assert.Contains("MoneyText: 75", screen);
        // For each hero: the unlock button shows only when the hero is neither selected nor owned,
        // the select button only for the owned hero that is not selected, and the mark only on the
        // selected hero.
        for (int i = 0; i < 5; i++)
        {
            Assert.Contains($"Hero_{i}/Price: {Price(i)}", screen);
            Assert.Equal(i != Hero && i != owned, Shown(i).UnlockButton);
            Assert.Equal(i == owned, Shown(i).SelectButton);
            Assert.Equal(i == Hero, Shown(i).SelectedMark);
        }
    }

    [Fact]
    public void UnlockingWithExactlyThePriceBuysSavesLogsThenSelectsAfterTheEffect()
    {
        StartGame();
        int first = Hero, hero = (first + 2) % 5;
        // The money equals the price exactly, so a successful purchase must leave 0.
        Money(Price(hero));
        Click("ShopButton");
        Click($"Hero_{hero}/UnlockButton");

        Assert.Equal(0, Account.Inventory.Money);
        Assert.True(Account.Inventory.IsHeroPossessed(hero));
        // The id is written with two digits, so hero 3 is logged as Hero_03, followed by a count
        // of 1 and the price.
        Assert.Contains($"[analytics] Buy Hero_{hero:D2} 1 {Price(hero)}", Printed);
        Assert.Contains("MoneyText: 0", Screen);
        // Selection is delayed: the old hero is still in battle at 2.2 s and the new one at 2.4 s.
        Engine.Wait(2.2f);
        Assert.Equal(first, Hero);
        Engine.Wait(0.2f);
        Assert.Equal(hero, Hero);
        Assert.Equal((false, false, true), Shown(hero));
        Assert.Equal((false, true, false), Shown(first));

        Restart();
        Assert.Equal(0, Account.Inventory.Money);
        Assert.True(Account.Inventory.IsHeroPossessed(hero));
    }

    [Fact]
    public void UnlockingWithTooLittleMoneyChangesNothingAndShakesTheItem()
    {
        StartGame();
        int first = Hero, hero = (first + 1) % 5;
        // One below the price, for example 99 for a price of 100, so the purchase must be refused
        // and the money left untouched.
        Money(Price(hero) - 1);
        Click("ShopButton");
        var item = Find<HeroShopItem>("Hero_" + hero).transform;
        // The position before the click is kept: the item must have moved after three frames and
        // be back in place 0.6 s later.
        var home = item.localPosition;
        Clear();
        Click($"Hero_{hero}/UnlockButton");

        Engine.Frames(3);
        Assert.NotEqual(home, item.localPosition);
        Engine.Wait(0.6f);
        Assert.Equal(home, item.localPosition);
        Assert.Equal(Price(hero) - 1, Account.Inventory.Money);
        Assert.False(Account.Inventory.IsHeroPossessed(hero));
        Assert.Equal(first, Hero);
        Assert.Equal((true, false, false), Shown(hero));
        Assert.False(Says("[analytics]"));
    }

    [Fact]
    public void SelectingAnOwnedHeroUnselectsThePreviousAndClosingSavesIt()
    {
        StartGame();
        int first = Hero, hero = (first + 3) % 5;
        // The hero is given to the inventory directly, without buying, so only the select path is
        // exercised.
        Account.Inventory.PossessHero(hero);
        Click("ShopButton");
        Click($"Hero_{hero}/SelectButton");

        Assert.Equal(hero, Hero);
        Assert.Equal((false, true, false), Shown(first));
        Assert.Equal((false, false, true), Shown(hero));

        // Closing the shop must hide the money text and remove the banner; the restart then shows
        // that the selection was saved.
        Click("CloseButton");
        Assert.DoesNotContain("MoneyText", Screen);
        Assert.Equal("[ads] remove banner defaultBanner", Printed.Last(l => l.StartsWith("[ads]")));
        Restart();
        Assert.Equal(hero, Hero);
        Assert.True(Account.Inventory.IsHeroPossessed(hero));
    }

    [Fact]
    public void NavigationButtonsMoveTheScrollPosition()
    {
        StartGame();
        Click("ShopButton");
        var scroll = Find<ScrollRect>("ScrollAreaPanel");
        // This is the move expected from one click. Two clicks right and one left must leave
        // exactly one step, compared to 7 decimal places.
        float step = 0.05f / 2800f;

        Click("RightButton");
        Click("RightButton");
        Assert.Equal(2 * step, scroll.horizontalNormalizedPosition, 7);
        Click("LeftButton");
        Assert.Equal(step, scroll.horizontalNormalizedPosition, 7);
    }

    [Fact]
    public void StagesShowBestsAndStayLockedBelowTheScoreOfTheStageBefore()
    {
        StartGame();
        // Best scores are 29, 8, 40 and 11 for stages 0 to 3.
        Best(0, 29); Best(1, 8); Best(2, 40); Best(3, 11);
        Click("PlayButton");

        var screen = Screen;
        Assert.Contains("Stage0/ScoreText: 29", screen);
        Assert.Contains("Stage2/ScoreText: 40", screen);
        // Stage1 stays locked with 30 as its unlock text, since stage 0 has only 29. Stage3 is
        // open because stage 2 has 40. Stage5 is locked with 50, and stage 4 has no saved best.
        Assert.Contains("[Stage1] (disabled)", screen);
        Assert.Contains("Stage1/UnlockText: 30", screen);
        Assert.DoesNotContain("Stage1/ScoreText", screen);
        // Carriage returns are removed so that the stage name followed directly by a newline, with
        // no "(disabled)" suffix, matches on any line ending.
        Assert.Contains("[Stage3]\n", screen.Replace("\r", ""));
        Assert.Contains("Stage3/ScoreText: 11", screen);
        Assert.DoesNotContain("Stage3/UnlockText", screen);
        Assert.Contains("[Stage5] (disabled)", screen);
        Assert.Contains("Stage5/UnlockText: 50", screen);
        // The cover of a locked stage has a red channel of 58/255 and that of an open stage is
        // white, compared to 4 places.
        Assert.Equal(58f / 255f, Cover(1).color.r, 4);
        Assert.Equal(Color.white.r, Cover(3).color.r, 4);
        // Engine.Click returns false for the disabled stage, and the selected level stays 0.
        Assert.False(Engine.Click("Stage1"));
        Assert.Equal(0, GameApplication.Instance.SelectLevel);
    }

    [Fact]
    public void UnlockedStageSelectsItsLevelAndLoadsTheGameScene()
    {
        StartGame();
        // A best of 30 on stage 0 is enough to open Stage1.
        Best(0, 30);
        Click("PlayButton");
        Assert.False(GameApplication.Instance.LoadingInProgress);

        Click("Stage1");
        Assert.Equal(1, GameApplication.Instance.SelectLevel);
        Assert.True(GameApplication.Instance.LoadingInProgress);
        Engine.Frames(2);
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(1, GameCounter.CurrentGame.CurrentLevel);

        var seen = new List<bool>();
        // The callback records isDone on every call. After ten frames the last value must be true,
        // and true may appear only once.
        GameApplication.Instance.LoadScene(HomeScene.SceneName, loadCallback: operation => seen.Add(operation.isDone));
        Engine.Frames(10);
        Assert.Equal("Home", Engine.SceneName);
        Assert.True(seen.Last());
        Assert.Single(seen, true);
    }

    /// <summary>
    /// Finds the Image named Cover whose parent is named "Stage" plus the number, for example under
    /// Stage1 for 1. First throws if there is none.
    /// </summary>
    static Image Cover(int stage) =>
        Engine.FindAll<Image>().First(i => i.name == "Cover" && i.transform.parent.name == "Stage" + stage);
}
