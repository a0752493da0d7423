/*
 * Holds the game's sprite list and hero animator set for lookup. Awake removes extra instances of
 * the singleton, and Start indexes _AllSprites by name so GetSprite works from then on.
 * GetHeroAnimator maps a hero ID either to the default controller or to the override at that ID's
 * index in _HeroIdList.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HeroAnimation
{
	public RuntimeAnimatorController _AnimationController;
	public string _Name = "Warrior";
	public string _SpriteName = "战士";
}

/// <summary>
/// 根据配置生成不同的sprite资源
/// </summary>
public class SpriteManager : MonoBehaviour
{
	/// <summary>
	/// 英雄的图样都存储在Resources的某个指定目录里面
	/// </summary>
	public string _TexturePath;
	
	/// <summary>
	/// 英雄的默认动画
	/// </summary>
	public HeroAnimation _DefaultHeroAnimation;
	/// <summary>
	/// 默认英雄类型，跟配置表一致
	/// </summary>
	public int _DefaultHeroId;

	/// <summary>
	/// 英雄的替代动画
	/// </summary>
	public HeroAnimation[] _OverrideHeroAnimations;

	/// <summary>
	/// 上面替代动画所属的英雄，用ID标记
	/// </summary>
	public int[] _HeroIdList; 

	/// <summary>
	/// 所有的游戏图样，为了分辨率的不同所以，不同分辨率要自己提供
	/// </summary>
	[SerializeField]
	public List<Texture2D> _AllTextures = new List<Texture2D>();

	[SerializeField]
	public List<Sprite> _AllSprites = new List<Sprite>();

	public Dictionary<string, Sprite> _SpriteDict = new Dictionary<string, Sprite>();

	public static SpriteManager Instance
	{
		get
		{
			return SingletonMonoBehaviour<SpriteManager>.Instance;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		SingletonMonoBehaviour<SpriteManager>.DestroyExtraObjects(this);
	}

	void Start()
	{
		initSpritesDictionary();
	}

	private void initSpritesDictionary()
	{
		_SpriteDict.Clear();
		foreach (Sprite sp in _AllSprites)
		{
			// Dictionary.Add throws on a duplicate key, so every sprite in _AllSprites needs a
			// distinct name.
			_SpriteDict.Add(sp.name, sp);
		}
	}

	/// <summary>
	/// Returns null for a name that is not indexed, including any call made before Start has built
	/// the dictionary.
	/// </summary>
	public Sprite GetSprite(string name)
	{
		Sprite sp = null;
		if (_SpriteDict.ContainsKey(name))
		{
			sp = _SpriteDict[name];
		}
		return sp;
	}

	/// <summary>
	/// 根据英雄的ID获取动画资源
	/// </summary>
	/// <returns>The hero animator.</returns>
	/// <param name="heroId">Hero identifier.</param>
	public RuntimeAnimatorController GetHeroAnimator(int heroId)
	{
		if (heroId == _DefaultHeroId)
		{
			return _DefaultHeroAnimation._AnimationController;
		}

		// idx ends at the position of the match. For example, a list of {3, 7} and hero 7 gives
		// index 1, so override 1 is used. No match, or a match past the end of
		// _OverrideHeroAnimations, returns null.
		int idx = -1;
		bool found = false;
		foreach (int id in _HeroIdList)
		{
			idx++;
			if (id == heroId)
			{
				found = true;
				break;
			}
		}
		
		if (found && idx >= 0 && idx < _OverrideHeroAnimations.Length)
		{
			return _OverrideHeroAnimations[idx]._AnimationController;
		}

		return null;
	}
}
