/*
 * The prefabs and placeholder assets that the scenes share: animator controllers, every actor
 * prefab by ActorType (pickups, shadow, boss with its skills and minions) and the mob groups.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    public const string HERO_SPRITE = "Hero_01";
    public const string HERO_SHADOW_SPRITE = "Hero_影子_01";

    /// <summary>The hero body's states, with the animation callbacks HeroActor waits for.</summary>
    public static RuntimeAnimatorController HeroAnimator(int heroId)
    {
        // Each State call gives a name, a duration and, where given, the state that follows. Born
        // leads to Run, Dead to DeadDone, and Revive and Transform back to Run.
        return new RuntimeAnimatorController("Hero" + heroId)
            .State(Actor.ANIMATION_STATE_BORN, 0.5f, "Run", null, AnimationState(Actor.ANIMATION_STATE_BORN, true))
            .State("Run", 1f)
            .State(Actor.ANIMATION_STATE_DEAD, 1f, Actor.ANIMATION_STATE_DEAD_DONE, "Dead")
            .State(Actor.ANIMATION_STATE_DEAD_DONE, 0.1f, null, null, AnimationState(Actor.ANIMATION_STATE_DEAD_DONE, false))
            .State(Actor.ANIMATION_STATE_REVIVE, 1f, "Run", "Revive", AnimationState(Actor.ANIMATION_STATE_REVIVE, true))
            .State(Actor.ANIMATION_STATE_TRANSFORM, 0.1f, "Run", "Transform", AnimationState(Actor.ANIMATION_STATE_TRANSFORM, true));
    }

    /// <summary>Born, then Alive (which makes the actor alive), a cast, and Dead ending in DeadDone.</summary>
    static RuntimeAnimatorController ActorAnimator(string name, bool goesAlive)
    {
        // When goesAlive is false, Born and Alive are left out and the controller starts with
        // Idle.
        var controller = new RuntimeAnimatorController(name);
        if (goesAlive)
        {
            controller.State(Actor.ANIMATION_STATE_BORN, 0.3f, Actor.ANIMATION_STATE_ALIVE)
                .State(Actor.ANIMATION_STATE_ALIVE, 0.1f, "Idle", null, AnimationState(Actor.ANIMATION_STATE_ALIVE, false));
        }
        return controller.State("Idle", 1f)
            .State(Actor.ANIMATION_STATE_CAST_SKILL, 0.3f, "Idle", null, AnimationState(Actor.ANIMATION_STATE_CAST_SKILL, true))
            .State(Actor.ANIMATION_STATE_DEAD, 0.3f, Actor.ANIMATION_STATE_DEAD_DONE)
            .State(Actor.ANIMATION_STATE_DEAD_DONE, 1f, null, null, AnimationState(Actor.ANIMATION_STATE_DEAD_DONE, false))
            .State("DropReady", 1f);
    }

    static ActorAnimationState AnimationState(string stateName, bool fireExit)
    {
        // A new ScriptableObject is created on every call, so no two states share one instance.
        var state = ScriptableObject.CreateInstance<ActorAnimationState>();
        state._StateName = stateName;
        state._FireExitEvent = fireExit;
        return state;
    }

    /// <summary>An asset with a blank sprite, a box collider, an animator and the actor script.</summary>
    static T NewActor<T>(string name, ActorType type, float size, bool trigger = true, bool goesAlive = true) where T : Actor
    {
        var go = SceneBuilder.Asset(name);
        go.AddComponent<SpriteRenderer>().sprite = Sprite.Blank(name);
        var box = go.AddComponent<BoxCollider2D>();
        // The collider is a square of size × size. It is a trigger unless trigger is false.
        box.size = Vector2.one * size;
        box.isTrigger = trigger;
        go.AddComponent<Animator>().runtimeAnimatorController = ActorAnimator(name, goesAlive);
        var actor = go.AddComponent<T>();
        // _actorType is set by name through Set, as are the other private fields in this class.
        actor.Set("_actorType", type);
        return actor;
    }

    static T Pickup<T>(string name, ActorType type, int score, float size = 0.4f, bool falls = false) where T : BasePickupActor
    {
        // A falling pickup gets a solid collider (trigger = !falls) and a 0.1-mass Rigidbody2D.
        // The others stay triggers without a body. Every pickup uses the coin pickup sound.
        var pickup = NewActor<T>(name, type, size, !falls);
        pickup._PickupSound = SoundEnum.GAMEPLAY_PICKUP_COIN_06;
        pickup._bodyAnimator = pickup.GetComponent<Animator>();
        pickup.Set("_score", score);
        pickup.Set("_collider", pickup.GetComponent<Collider2D>());
        if (falls)
        {
            pickup.gameObject.AddComponent<Rigidbody2D>().mass = 0.1f;
        }
        return pickup;
    }

    static T Mob<T>(string name, ActorType type, float size) where T : MobActor
    {
        var mob = NewActor<T>(name, type, size);
        mob._bodyAnimator = mob.GetComponent<Animator>();
        return mob;
    }

    public static GameObject Hero()
    {
        var root = SceneBuilder.Asset("Hero");
        var body = root.AddComponent<SpriteRenderer>();
        body.sprite = Sprite.Blank(HERO_SPRITE);
        var rigidbody = root.AddComponent<Rigidbody2D>();
        rigidbody.mass = 0.3f;
        // The body box is 0.5 × 0.7, so its bottom edge is at -0.35. The foot node sits exactly
        // there, with a thin 0.4 × 0.1 trigger.
        root.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.7f);
        var move = root.AddComponent<MoveBehaviour>();
        move._MaxForwardSpeed = 2.5f;
        var foot = SceneBuilder.Node("Foot", root.transform, 0, -0.35f);
        var footBox = foot.AddComponent<BoxCollider2D>();
        footBox.size = new Vector2(0.4f, 0.1f);
        footBox.isTrigger = true;
        var effect = SceneBuilder.Node("TransformEffect", root.transform).AddComponent<Animator>();
        effect.runtimeAnimatorController = new RuntimeAnimatorController("TransformEffect").State("Idle", 1f).State("Smoke", 0.3f, "Idle");
        var hero = root.AddComponent<HeroActor>();
        // These field names are passed as strings and must match HeroActor exactly as written. The
        // body Animator is added inside the chain.
        hero.Set("_actorType", ActorType.HERO)
            .Set("_bodyRenderer", body)
            .Set("_bodyAnimator", root.AddComponent<Animator>())
            .Set("_tranformEffectAnimator", effect)
            .Set("_foot", foot.AddComponent<Foot>());
        hero._CursePosition = SceneBuilder.Node("CursePosition", root.transform, 0, 0.6f).transform;
        return root;
    }

    public static ActorTypeGroup[] ActorTypeGroups()
    {
        var pickup = Pickup<PickupActor>("Pickup", ActorType.PICKUP, 1);
        // Configured to spawn ActorType.SHADOW, with _SpawnPerPicks set to 3.
        pickup._SpawnActorOnPickup = true;
        pickup._SpawnPerPicks = 3;
        pickup._ActorToSpawn = ActorType.SHADOW;

        var shadow = Mob<ShadowActor>("Shadow", ActorType.SHADOW, 0.5f);
        // Replaces the controller NewActor installed with one that has no Born or Alive state.
        shadow.GetComponent<Animator>().runtimeAnimatorController = ActorAnimator("Shadow", false);
        shadow.Set("_bodyRenderer", shadow.GetComponent<SpriteRenderer>());
        shadow.gameObject.AddComponent<StateRecorder>();
        shadow.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;

        var treasure = Pickup<Treasure>("Treasure", ActorType.PICKUP_TREASURE, 2, 0.6f);
        treasure._ActorToSpawn = ActorType.FLY_MOB;

        var bonusTreasure = Pickup<BonusTreasureActor>("BonusTreasure", ActorType.PICKUP_BONUS_TREASURE, 2, 0.6f);
        bonusTreasure._SpawnPosition = SceneBuilder.Node("SpawnPosition", bonusTreasure.transform, 0, 0.3f).transform;
        bonusTreasure._BonusGoldBornEffect = Asset("CoinEffect");

        // This is the only pickup here with both falls and _transformHeroId set. Its id comes from
        // LoadingSceneBuilder.
        var powerup = Pickup<PowerupActor>("Powerup", ActorType.POWERUP, 1, 0.4f, true);
        powerup.Set("_transformHeroId", LoadingSceneBuilder.POWERUP_HERO_ID);

        // Ten groups of one prefab each. UNKNOWN, HERO, MOB and MOB_MINION have no group. Diamond
        // reuses BonusGoldActor with a score of 5.
        return new[]
        {
            Group(ActorType.PICKUP, pickup),
            Group(ActorType.SHADOW, shadow),
            Group(ActorType.PICKUP_BONUS_GOLD, Pickup<BonusGoldActor>("BonusGold", ActorType.PICKUP_BONUS_GOLD, 1, 0.3f, true)),
            Group(ActorType.DIAMOND, Pickup<BonusGoldActor>("Diamond", ActorType.DIAMOND, 5, 0.3f, true)),
            Group(ActorType.POWERUP, powerup),
            Group(ActorType.PICKUP_SHADOW_KILLER, Pickup<ShadowKillerPickup>("ShadowKiller", ActorType.PICKUP_SHADOW_KILLER, 3)),
            Group(ActorType.PICKUP_TREASURE, treasure),
            Group(ActorType.PICKUP_BONUS_TREASURE, bonusTreasure),
            Group(ActorType.PORTAL, Pickup<PortalActor>("Portal", ActorType.PORTAL, 3, 0.6f)),
            Group(ActorType.FLY_MOB, FlyMob()),
        };
    }

    static ActorTypeGroup Group(ActorType type, Actor prefab)
    {
        return new ActorTypeGroup { Type = type, Actors = new[] { prefab } };
    }

    /// <summary>
    /// A sprite-only object without a collider. Each call makes a new asset, so every summon skill
    /// gets its own Alert.
    /// </summary>
    static GameObject Asset(string name)
    {
        var go = SceneBuilder.Asset(name);
        go.AddComponent<SpriteRenderer>().sprite = Sprite.Blank(name);
        return go;
    }

    static FlyMob FlyMob()
    {
        var boss = Mob<FlyMob>("FlyMob", ActorType.FLY_MOB, 0.6f);
        boss._bodySprite = boss.GetComponent<SpriteRenderer>();
        boss._CastPosition = SceneBuilder.Node("CastPosition", boss.transform, 0, -0.3f).transform;
        // The mob gets a TimeToLiveBehaviour with _TimeToLive 12. Its five skills all go through
        // Skill, so they share one configuration.
        boss.gameObject.AddComponent<TimeToLiveBehaviour>()._TimeToLive = 12;
        boss._Skills = new[]
        {
            Skill(Summon<SummonBat>("SummonBat", Minion<BatMoveBehaviour>("Bat"))),
            Skill(Summon<SummonLaser>("SummonLaser", Minion<MinionMoveBehaviour>("Laser"))),
            Skill(Summon<SummonObstacle>("SummonObstacle", Minion<ObstacleDropBehaviour>("Obstacle"))),
            Skill(FireTraps()),
            Skill(SpeedCurse()),
        };
        return boss;
    }

    static BossSkillConfig Skill(GameObject skill)
    {
        // Every boss skill uses move rate 0.5, two casts and interval 2.
        return new BossSkillConfig { SkillPrefab = skill, MoveRate = 0.5f, CastCount = 2, Interval = 2 };
    }

    /// <summary>Fire traps rise from the middle of the ground.</summary>
    static GameObject FireTraps()
    {
        var skill = Summon<SummonFireTrap>("SummonFireTrap", Minion<MinionMoveBehaviour>("FireTrap"));
        var traps = skill.GetComponent<SummonFireTrap>();
        // The chained assignment sets both positions to (0, -1.1, 0). This equals GROUND_Y + 0.4
        // in the game scene.
        traps._AlertPosition = traps._StartPosition = new Vector3(0, -1.1f);
        return skill;
    }

    /// <summary>
    /// Each summon uses one minion prefab, counts from 1 to 3 and a 0.5 alert. Behaviour T goes on
    /// the same object and is stored by name.
    /// </summary>
    static GameObject Summon<T>(string name, GameObject minion) where T : SummonSkillBehaviour
    {
        var go = SceneBuilder.Asset(name);
        var skill = go.AddComponent<SummonSkill>();
        skill.Times = 1;
        skill.MinionPrefab = minion;
        skill.MinCount = 1;
        skill.MaxCount = 3;
        skill.AlertPrefab = Asset("Alert");
        skill.AlertDuration = 0.5f;
        skill.Set("_skillBehaviour", go.AddComponent<T>());
        return go;
    }

    static GameObject Minion<T>(string name) where T : MinionMoveBehaviour
    {
        var minion = Mob<MinionActor>(name, ActorType.MOB_MINION, 0.4f);
        minion.Set("_moveBehaviour", minion.gameObject.AddComponent<T>());
        // Every minion made here is MOB_MINION, size 0.4, with _TimeToLive 8.
        minion.gameObject.AddComponent<TimeToLiveBehaviour>()._TimeToLive = 8;
        // Compares the exact type. Only ObstacleDropBehaviour itself gets the kinematic
        // Rigidbody2D, not a subtype of it.
        if (typeof(T) == typeof(ObstacleDropBehaviour))
        {
            minion.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        }
        return minion.gameObject;
    }

    static GameObject SpeedCurse()
    {
        var go = SceneBuilder.Asset("SpeedCurse");
        var skill = go.AddComponent<SpeedCurseSkill>();
        // EffectValue is 0.5. The curse object uses the goesAlive animator and has _TimeToLive 3.
        skill.EffectValue = 0.5f;
        var curse = SceneBuilder.Asset("Curse");
        curse.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("Curse");
        curse.AddComponent<Animator>().runtimeAnimatorController = ActorAnimator("Curse", true);
        curse.AddComponent<CurseActor>()._bodyAnimator = curse.GetComponent<Animator>();
        curse.AddComponent<TimeToLiveBehaviour>()._TimeToLive = 3;
        skill.CurseEffect = curse;
        return go;
    }

    /// <summary>A group of patrolling minions for the hard levels.</summary>
    public static MobGroup[] MobGroups()
    {
        var root = SceneBuilder.Asset("MobGroup");
        // The first minion goes back and forth between (2, 0) and (-2, 0). The second walks four
        // points around a diamond of radius 1.5. Points and starts are index-matched.
        var points = new[] { new[] { new Vector3(2, 0), new Vector3(-2, 0) }, new[] { new Vector3(0, 1.5f), new Vector3(1.5f, 0), new Vector3(0, -1.5f), new Vector3(-1.5f, 0) } };
        // The first minion starts at (-4, -1.1) and the second at (3, 0.4), both local to the
        // group root.
        var starts = new[] { new Vector3(-4, -1.1f), new Vector3(3, 0.4f) };
        for (int i = 0; i < points.Length; i++)
        {
            var minion = Mob<MinionActor>("Minion", ActorType.MOB_MINION, 0.4f);
            minion.transform.SetParent(root.transform, false);
            minion.transform.localPosition = starts[i];
            var patrol = minion.gameObject.AddComponent<PatrolBehaviour>();
            patrol._WayPoints = points[i];
            patrol._Speed = 1.5f;
            // Both patrol minions move at speed 1.5 and have _killedOnBossDeath set to false.
            minion.Set("_moveBehaviour", patrol).Set("_killedOnBossDeath", false);
        }
        // Both minions sit under one root, so the result is an array with a single MobGroup.
        return new[] { root.AddComponent<MobGroup>() };
    }
}
