/*
 * Singleton that holds the inspector-set hero and shop tables and the retry price, with lookups by
 * hero id. Awake removes extra copies through SingletonMonoBehaviour.
 */
using UnityEngine;

/// <summary>
/// Description: It control the simple game data.
/// </summary>
public class DataConfig : MonoBehaviour
{
    public static DataConfig Instance { get { return SingletonMonoBehaviour<DataConfig>.Instance; } }

    public HeroData[] _Heros;

    public HeroShopData[] _HerosInShop;

    public int _RetryPrice = 20;

    // Use this for initialization
    void Awake()
    {
        if(SingletonMonoBehaviour<DataConfig>.DestroyExtraObjects( this ))
        {
            return;
        }
    }

    public HeroData GetHeroData( int heroId )
    {
        // The first matching HeroId wins; when none matches, the method returns a newly
        // constructed HeroData rather than null, so a missing id is not reported.
        var d = new HeroData();
        foreach(var pd in _Heros)
        {
            if(pd.HeroId == heroId)
            {
                d = pd;
                break;
            }
        }
        return d;
    }

    public HeroShopData GetHeroShopData( int heroId )
    {
        // Same rule for shop entries: a miss returns a new HeroShopData whose HeroId is 0.
        var d = new HeroShopData();
        foreach(var pd in _HerosInShop)
        {
            if(pd.HeroId == heroId)
            {
                d = pd;
                break;
            }
        }
        return d;
    }
}
