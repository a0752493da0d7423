/*
 * The Loading scene: the application and its data, factory, sprite and audio singletons, which
 * keep themselves across loads, and the LoadingScene control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LoadingSceneBuilder
{
    /// <summary>
    /// Prefabs gives the powerup this id as its _transformHeroId, so the powerup hero has data and
    /// an animation here too.
    /// </summary>
    public const int POWERUP_HERO_ID = 10;
    static readonly int[] HERO_IDS = { 0, 1, 2, 3, 4, POWERUP_HERO_ID };
    /// <summary>
    /// This array is index-matched with HERO_IDS. For example, id 3 costs 20, and the powerup hero
    /// (id 10) costs 0.
    /// </summary>
    static readonly long[] HERO_PRICES = { 5, 5, 10, 20, 40, 0 };

    public static void Build()
    {
        SceneBuilder.Node("GameApplication").AddComponent<GameApplication>();

        var heros = new HeroData[HERO_IDS.Length];
        var controllers = new HeroAnimation[HERO_IDS.Length];
        for (int i = 0; i < HERO_IDS.Length; i++)
        {
            // One controller per id, shared by the HeroData entry and the HeroAnimation entry.
            var controller = Prefabs.HeroAnimator(HERO_IDS[i]);
            heros[i] = new HeroData { HeroId = HERO_IDS[i], Price = HERO_PRICES[i], Image = Sprite.Blank("Hero" + HERO_IDS[i]), AnimatorController = controller };
            controllers[i] = new HeroAnimation { _AnimationController = controller, _Name = "Hero" + HERO_IDS[i] };
        }
        var data = SceneBuilder.Node("DataConfig").AddComponent<DataConfig>();
        data._Heros = heros;
        // The shop list takes every id, including the powerup hero.
        data._HerosInShop = Array.ConvertAll(HERO_IDS, id => new HeroShopData { HeroId = id });
        data._RetryPrice = 20;

        var factory = SceneBuilder.Node("ActorFactory").AddComponent<ActorFactory>();
        factory._ActorTypeGroups = Prefabs.ActorTypeGroups();
        factory._MobGroupDefines = Prefabs.MobGroups();

        var sprites = SceneBuilder.Node("SpriteManager").AddComponent<SpriteManager>();
        sprites._DefaultHeroId = HERO_IDS[0];
        sprites._DefaultHeroAnimation = controllers[0];
        // Range [1..] drops the first element, giving {1, 2, 3, 4, 10}. The override animations
        // are cut the same way, so both lists stay aligned.
        sprites._HeroIdList = HERO_IDS[1..];
        sprites._OverrideHeroAnimations = controllers[1..];
        sprites._AllSprites = new List<Sprite> { Sprite.Blank(Prefabs.HERO_SPRITE), Sprite.Blank(Prefabs.HERO_SHADOW_SPRITE) };

        var audioObject = SceneBuilder.Node("AudioController");
        var audio = audioObject.AddComponent<AudioController>();
        // Both sources sit on the same object. The first is assigned as the sound source, the
        // second as the music source.
        audio._SoundSource = audioObject.AddComponent<AudioSource>();
        audio._MusicSource = audioObject.AddComponent<AudioSource>();
        audio._Sounds = Clips<SoundEnum>();
        audio._Musics = Clips<MusicEnum>();

        SceneBuilder.Node("LoadingScene").AddComponent<LoadingScene>();
    }

    /// <summary>
    /// Makes one clip per enum name, including NONE and NULL. This lets AudioController find each
    /// clip by the member's ToString.
    /// </summary>
    static AudioClip[] Clips<T>() where T : struct, Enum
    {
        return Array.ConvertAll(Enum.GetNames<T>(), name => AudioClip.Create(name));
    }
}
