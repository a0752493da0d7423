/*
 * Serializable player inventory: money, owned hero ids and the hero chosen for battle. Each change
 * method updates its field and then broadcasts an event through ZALVINORControlCenter with the new
 * value, so listeners see the state after the change.
 */
using System.Collections.Generic;
using System;
/// <summary>
/// Description: 存储玩家的装备信息
/// </summary>
[Serializable]
public class InventoryData
{
    public const string EVENT_MONEY_CHANGE = "Event.Inventory.Money.Change";
    public const string EVENT_HERO_SELECTED = "Event.Inventory.Hero.InBattle.Change";
    public const string EVENT_HERO_POSSESSED = "Event.Inventory.Hero.Possessed";

    public long Money;

    public List<int> HerosPossessed;

    public int HeroInBattle;

    public InventoryData()
    {
        Money = 0;
        HerosPossessed = new List<int>();
    }

    public void Init()
    {
        //start with one random hero
        int heroCount = 5;
        // Integer Range excludes the upper bound, giving ids 0 to 4. Init appends without
        // clearing, so calling it on a loaded inventory adds another hero.
        int heroId = UnityEngine.Random.Range( 0, heroCount );
        HerosPossessed.Add( heroId );
        HeroInBattle = heroId;
    }

    public bool IsHeroPossessed( int heroId )
    {
        // A null list is treated as owning nothing.
        if(HerosPossessed == null)
        {
            return false;
        }
        bool contained = false;
        foreach(var d in HerosPossessed)
        {
            if(d == heroId)
            {
                contained = true;
                break;
            }
        }
        return contained;
    }

    /// <summary>
    /// Add hero to player's inventory.
    /// </summary>
    /// <param name="heroId"></param>
    public void PossessHero( int heroId )
    {
        // Duplicates are ignored and fire no event, so ids added through here appear at most once.
        if(IsHeroPossessed( heroId ))
            return;

        HerosPossessed.Add( heroId );
        ZALVINORControlCenter.Instance.FireEvent( EVENT_HERO_POSSESSED, heroId );
    }

    public int PossessedHeroCount { get { return this.HerosPossessed.Count; } }

    public void AddMoney( long m )
    {
        Money += m;
        ZALVINORControlCenter.Instance.FireEvent( EVENT_MONEY_CHANGE, Money );
    }

    public void ConsumeMoney( long m )
    {
        Money -= m;
        ZALVINORControlCenter.Instance.FireEvent( EVENT_MONEY_CHANGE, Money );
    }

    public void SelectHero( int heroId )
    {
        // Ownership is not checked; any id is stored and announced.
        HeroInBattle = heroId;
        ZALVINORControlCenter.Instance.FireEvent( EVENT_HERO_SELECTED, heroId );
    }
}
