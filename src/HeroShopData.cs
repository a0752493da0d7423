/*
 * Serializable shop entry that carries only the id of the hero it sells, matched by
 * DataConfig.GetHeroShopData.
 */
using System;

/// <summary>
/// Description: Shop entry of a hero.
/// </summary>
[Serializable]
public class HeroShopData
{
    public int HeroId;
}
