// The start: the game reaches its Home screen, and the rules the start rests on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through StartGame, Restart, Screen, Printed and Engine, then checks
/// what was shown, printed or saved.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void StartReachesHomeScreenAndKeepsTheSavedHero()
    {
        StartGame();

        var screen = Screen;
        Assert.Contains("scene: Home", screen);
        Assert.Contains("VersionText: version:1.0", screen);
        Assert.Contains("[PlayButton]", screen);
        Assert.Contains("[ShopButton]", screen);
        Assert.Contains("[RankingButton]", screen);
        Assert.Contains("[SoundButton] on", screen);
        Assert.DoesNotContain("GameCenterButton", screen);
        Assert.DoesNotContain("MessageCenterButton", screen);
        Assert.Contains("[audio] HOME (music)", Printed);
        Assert.Contains(Printed, l => l.StartsWith("[analytics] Start"));
        Assert.Contains(Printed, l => l.StartsWith("[replay]"));
        Texture2D thumbnail = null;
        // The lambda stores the texture, so the assert below passes only if TakeThumbnail calls it
        // before returning.
        ReplayService.Instance.TakeThumbnail((texture, portrait) => thumbnail = texture);
        Assert.NotNull(thumbnail);

        int hero = Account.Inventory.HeroInBattle;
        // After a restart the same hero must still be in battle, and it must be the only hero
        // owned.
        Restart();
        Assert.Equal(hero, Account.Inventory.HeroInBattle);
        Assert.Equal(new List<int> { hero }, Account.Inventory.HerosPossessed);
    }

    [Fact]
    public void EscapeQuits()
    {
        StartGame();
        Engine.Tap(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SaveDataIsStoredEncryptedAndReadBack()
    {
        StartGame();
        Account.Inventory.AddMoney(1234);
        Account.History.AddShadow(3);
        Account.SaveInventory(false);
        Account.SaveHistory(true);

        var stored = PlayerPrefs.GetString(GameData.KEY_INVENTORY);
        // The saved string must not show the amount as plain text.
        Assert.DoesNotContain("1234", stored);
        // FromBase64String throws if the stored value is not Base64. Decoding must still not
        // reveal the field name, so a plain Base64 wrap of readable data would fail here.
        Assert.DoesNotContain("Money", System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(stored)));

        Restart();
        Assert.Equal(1234, Account.Inventory.Money);
        Assert.Equal(3, Account.History.Shadow);
    }

    [Fact]
    public void ConsumeMoneyTakesTheMoney()
    {
        // A fresh InventoryData is used without starting the game: 50 added, minus 20 consumed,
        // leaves 30.
        var inventory = new InventoryData();
        inventory.AddMoney(50);
        inventory.ConsumeMoney(20);
        Assert.Equal(30, inventory.Money);
    }
}
