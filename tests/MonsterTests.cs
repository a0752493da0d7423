// Monsters, pickups, secret path and scenery of the Game scene, and the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : GameTest
{

    /// <summary>
    /// For an odd stage, the stage before gets a best of 100 in memory before the click, so the odd
    /// stage can be selected. The 1.5 s wait lets the Game scene start.
    /// </summary>
    void Play(int stage = 0)
    {
        StartGame();
        if (stage % 2 == 1) Account.UpdateLevelData(stage - 1, new GameData.LevelData { Level = stage - 1, BestScore = 100 });
        Click("PlayButton"); Click("Stage" + stage); Engine.Wait(1.5f);
    }

    static T Spawn<T>(ActorType type, float x, float y) where T : Actor
    {
        // The cast throws if the factory returns an actor that is not a T.
        var actor = (T)ActorFactory.Instance.CreateActor(type);
        actor.transform.position = new Vector3(x, y);
        return actor;
    }

    static ShadowActor AddShadow()
    {
        var shadow = (ShadowActor)ActorFactory.Instance.CreateActor(ActorType.SHADOW);
        // The shadow is registered with Game so that ShadowCount includes it.
        Game.AddShadow(shadow);
        return shadow;
    }

    static void Walk(KeyCode key, float seconds) { Engine.Press(key); Engine.Wait(seconds); Engine.Release(key); }
    static int Count<T>() where T : Component => Engine.FindAll<T>().Count;
    static GameObject[] Named(string name) => Engine.AllObjects().Where(g => g.name == name).ToArray();
    /// <summary>
    /// TimedSpawns counts treasures, portals and bonus treasures. Drops keeps only the pickup types
    /// a boss leaves behind.
    /// </summary>
    static int TimedSpawns => Count<Treasure>() + Count<PortalActor>() + Count<BonusTreasureActor>();
    static ActorType[] Drops => Engine.FindAll<BasePickupActor>().Select(p => p.Type)
        .Where(t => t == ActorType.PICKUP_BONUS_GOLD || t == ActorType.DIAMOND || t == ActorType.POWERUP).ToArray();

    [Fact]
    public void TreasureReleasesABossThatFollowsAndLeavesDropsWhileTheTimedSpawnerWaits()
    {
        Play();
        // The treasure is placed right of the hero. D is held for up to 60 frames, until the walk
        // into it releases a FlyMob.
        Spawn<Treasure>(ActorType.PICKUP_TREASURE, 1.5f, -1.2f);
        Engine.Wait(0.5f);
        Engine.Press(KeyCode.D);
        FlyMob boss = null;
        for (int i = 0; i < 60 && boss == null; i++) { Engine.Frame(); boss = Engine.FindAll<FlyMob>().FirstOrDefault(); }
        Engine.Release(KeyCode.D);
        float born = Time.time;
        UnityEngine.Random.InitState(6); // the boss only follows
        Engine.Frames(2);
        Assert.NotNull(boss);
        Assert.Equal(2, Game.Score);
        // gameMusic is the first music line other than the home music, used later to check that
        // the game music comes back after the boss.
        var gameMusic = Printed.First(l => l.EndsWith("(music)") && l != "[audio] HOME (music)");
        Assert.Equal("[audio] BOSS (music)", Printed.Last(l => l.EndsWith("(music)")));

        // The pickup count and three shadows are set while the boss lives. The boss is then moved
        // far away, and in one second it must close the distance by more than 0.8.
        Game.PickupPicked = 20;
        for (int i = 0; i < 3; i++) AddShadow();
        var far = new Vector3(-5, 3.5f);
        boss.transform.position = far;
        Engine.Wait(1f);
        float distance = Vector3.Distance(boss.transform.position, Hero.transform.position);
        Engine.Wait(1f);
        Assert.True(Vector3.Distance(boss.transform.position, Hero.transform.position) < distance - 0.8f);
        // Frames run until the boss is no longer live, for at most 1000 frames; at frame 200 the
        // boss is pushed far away again. It must live about 12 s.
        for (int i = 0; boss.IsLive && i < 1000; i++) { if (i == 200) boss.transform.position = far; Engine.Frame(); }
        Assert.InRange(Time.time - born, 11.9f, 12.2f);
        Assert.True(Hero.IsAlive);
        // While the boss lived nothing was spawned on the timer, and the three shadows dropped to
        // one or two.
        Assert.Equal(0, TimedSpawns);
        Assert.InRange(Game.ShadowCount, 1, 2);
        Assert.Equal(gameMusic, Printed.Last(l => l.EndsWith("(music)")));
        // Up to 100 more frames run until the boss object is destroyed, which makes the Unity bool
        // check false; then five or six drops must be present.
        for (int i = 0; boss && i < 100; i++) Engine.Frame();
        Assert.InRange(Drops.Length, 5, 6);

        // With the boss gone, the timer spawns one item within 5 s. Raising the count to 40 still
        // leaves only one 3.5 s later.
        Game.PickupPicked = 30;
        Engine.Wait(5f);
        Assert.Equal(1, TimedSpawns);
        Game.PickupPicked = 40;
        Engine.Wait(3.5f);
        Assert.Equal(1, TimedSpawns);
    }

    [Fact]
    public void BossSkillsSummonAfterAlertsCurseTheHeroAndTheirMinionsDieWithTheBoss()
    {
        Play();
        var boss = Spawn<FlyMob>(ActorType.FLY_MOB, -5, 3.5f);
        // Each skill prefab is instantiated and cast straight at the cast point, with the random
        // seed fixed so the summon counts repeat.
        UnityEngine.Random.InitState(6);
        Engine.Wait(0.5f);
        var cast = new Vector3(-4, 2);
        foreach (var config in boss._Skills)
        {
            var skill = Object.Instantiate(config.SkillPrefab).GetComponent<Skill>();
            skill.gameObject.SetActive(true);
            skill.Cast(boss, Hero, cast);
        }
        var kinds = new[] { "Bat(Clone)", "Laser(Clone)", "Obstacle(Clone)", "FireTrap(Clone)" };
        // Casting shows only warnings at first: between 4 and 12 alerts and no summons yet. The
        // curse is parented under the hero's curse position.
        int alerts = Named("Alert(Clone)").Length;
        Assert.InRange(alerts, 4, 12);
        Assert.All(kinds, k => Assert.Empty(Named(k)));
        Assert.Same(Hero._CursePosition, Engine.FindAll<CurseActor>().Single().transform.parent);
        Hero.transform.position = new Vector3(4.5f, 3.4f); // out of the summons' way

        Engine.Wait(0.6f);
        Assert.Empty(Named("Alert(Clone)"));
        // After 0.6 s every alert has been replaced by exactly one summon, so the summon counts
        // add up to the alert count, with one to three of each kind.
        Assert.Equal(alerts, kinds.Sum(k => Named(k).Length));
        Assert.All(kinds, k => Assert.InRange(Named(k).Length, 1, 3));
        Assert.All(Named("Bat(Clone)"), b => Assert.Equal(cast, b.transform.position));
        Assert.All(Named("Laser(Clone)"), l => { Assert.Equal(0, l.transform.position.x); Assert.InRange(l.transform.position.y, -2.3f, 0f); });
        Assert.All(Named("Obstacle(Clone)"), o => Assert.True(o.transform.position.y > 5));
        // The expected fire trap position is read from the fourth skill of the factory's FlyMob
        // prefab.
        var traps = ActorFactory.Instance._ActorTypes[ActorType.FLY_MOB][0].GetComponent<FlyMob>()._Skills[3].SkillPrefab.GetComponent<SummonFireTrap>();
        Assert.All(Named("FireTrap(Clone)"), f => Assert.Equal(traps._StartPosition, f.transform.position));
        // The curse halves the hero's speed scale, and it is back to 1 after another 2.8 s.
        Assert.Equal(0.5f, Hero.GetComponent<MoveBehaviour>().SpeedScale);

        Engine.Wait(2.8f);
        Assert.All(Named("Bat(Clone)"), b => { Assert.InRange(b.transform.position.y, -2.3f, 0f); Assert.InRange(b.transform.position.x, -3.9f, -3f); });
        // By now the obstacles are no longer kinematic and have fallen below y 0.
        Assert.All(Named("Obstacle(Clone)"), o => { Assert.False(o.GetComponent<Rigidbody2D>().isKinematic); Assert.True(o.transform.position.y < 0); });
        Assert.Equal(1f, Hero.GetComponent<MoveBehaviour>().SpeedScale);
        Assert.True(Hero.IsAlive);

        // Killing the boss must remove all minions within 1.5 s.
        boss.Dead();
        Engine.Wait(1.5f);
        Assert.Equal(0, Count<MinionActor>());
    }

    [Fact]
    public void BossDropsADiamondInsteadOfAPowerupWhenTheHeroHasTwoLives()
    {
        Play();
        var bosses = new[] { -5, 5 }.Select(x => Spawn<FlyMob>(ActorType.FLY_MOB, x, 3.5f)).ToArray();
        Engine.Wait(0.5f);
        UnityEngine.Random.InitState(1);
        // Calling the animation callback with the dead-done state makes the boss leave its drops
        // at once. With seed 1 they include a powerup.
        bosses[0].OnEnterAnimationState(bosses[0]._bodyAnimator, Actor.ANIMATION_STATE_DEAD_DONE);
        var first = Drops;
        Assert.Contains(ActorType.POWERUP, first);

        Hero.PowerUp(LoadingSceneBuilder.POWERUP_HERO_ID);
        Assert.Equal(2, Hero.Life);
        // With the hero at two lives and the same seed, the second boss must leave the same drops,
        // each POWERUP replaced by DIAMOND.
        UnityEngine.Random.InitState(1);
        bosses[1].OnEnterAnimationState(bosses[1]._bodyAnimator, Actor.ANIMATION_STATE_DEAD_DONE);
        var second = Drops.Skip(first.Length).ToArray();
        Assert.Equal(first.Select(t => t == ActorType.POWERUP ? ActorType.DIAMOND : t), second);
    }

    [Fact]
    public void HardModeMinionsPatrolTheirWayPointsAndHurtTheHero()
    {
        Play(1);
        // On stage 1 the single mob group has two patrols with identical speed, delay and path
        // flags.
        var patrols = Engine.FindAll<MobGroup>().Single().GetComponentsInChildren<PatrolBehaviour>();
        Assert.Equal(2, patrols.Length);
        Assert.Single(patrols.Select(p => (p._Speed, p._DelayOnArrive, p._Pingpong, p._RevertPath)).Distinct());
        Assert.InRange(patrols[0]._Speed, 1.2f, 1.8f);
        Assert.InRange(patrols[0]._DelayOnArrive, 0f, 1f);
        Assert.False(patrols[0]._Pingpong && patrols[0]._RevertPath);

        var ground = new List<Vector3>();
        // Sampled every 0.1 s: the first patrol stays at y -1.1 between x of about -4 and -2. The
        // second is always within 1e-3 of one of the lines x 3, x 4.5, y 0.4 or y 1.9.
        for (int i = 0; i < 40; i++)
        {
            Engine.Wait(0.1f);
            ground.Add(patrols[0].transform.position);
            var p = patrols[1].transform.localPosition; // on the square's sides
            Assert.True(new[] { p.x - 3, p.x - 4.5f, p.y - 0.4f, p.y - 1.9f }.Any(d => Mathf.Abs(d) < 1e-3f), p.ToString());
        }
        Assert.All(ground, p => Assert.Equal(-1.1f, p.y, 3));
        Assert.InRange(ground.Min(p => p.x), -4.01f, -3.7f);
        Assert.InRange(ground.Max(p => p.x), -2.3f, -1.99f);

        // The hero walks left into the minions for up to 150 frames and must end with zero life
        // and the death sound.
        Engine.Press(KeyCode.A);
        for (int i = 0; i < 150 && Hero.IsAlive; i++) Engine.Frame();
        Engine.Release(KeyCode.A);
        Assert.Equal(0, Hero.Life);
        Assert.Contains("[audio] GAMEPLAY_HERO_DIE_05", Printed);
    }

    static PatrolBehaviour Patrol(Vector3 start, Vector3[] points, bool relative = true, bool pingpong = false, bool revert = false)
    {
        // This is a bare patrol with no delay on arrival, started by the MoveToTargetPosition
        // call.
        var patrol = new GameObject("Patrol").AddComponent<PatrolBehaviour>();
        patrol.transform.localPosition = start;
        (patrol._WayPoints, patrol._UseRelativePosition, patrol._Pingpong, patrol._RevertPath, patrol._DelayOnArrive) = (points, relative, pingpong, revert, 0);
        patrol.MoveToTargetPosition(Vector3.zero);
        return patrol;
    }

    Vector3[] Route(Vector3 start, Vector3[] points, bool relative = true, bool pingpong = false, bool revert = false, int legs = 4)
    {
        var patrol = Patrol(start, points, relative, pingpong, revert);
        // The patrol's position is sampled once per second for each leg and rounded to one
        // decimal. V pairs the floats, so V(1, 0, 0, 1) gives (1,0) and (0,1).
        return Enumerable.Range(0, legs).Select(_ =>
        {
            Engine.Wait(1f);
            var p = patrol.transform.localPosition;
            return new Vector3((float)System.Math.Round(p.x, 1), (float)System.Math.Round(p.y, 1));
        }).ToArray();
    }

    static Vector3[] V(params float[] xy) => Enumerable.Range(0, xy.Length / 2).Select(i => new Vector3(xy[2 * i], xy[2 * i + 1])).ToArray();

    [Fact]
    public void PatrolRoutesAreBuiltFromRelativePingPongAndReversedPaths()
    {
        StartGame();
        // With relative points, each point is a step from the last. From (2,0) the steps (1,0),
        // (0,1) and (-1,0) reach (3,0), (3,1) and (2,1); the route then returns to (2,0) and
        // starts again at (3,0).
        Assert.Equal(V(3, 0, 3, 1, 2, 1, 2, 0, 3, 0), Route(new Vector3(2, 0), V(1, 0, 0, 1, -1, 0), legs: 5));
        // With absolute points reversed, the route from zero visits (0,1), (1,1) and (1,0), then
        // returns to (0,0).
        Assert.Equal(V(0, 1, 1, 1, 1, 0, 0, 0), Route(Vector3.zero, V(1, 0, 1, 1, 0, 1), relative: false, revert: true));
        // With ping-pong the route goes out through (1,0), (1,1) and (0,1), then comes back the
        // same way to (0,0).
        Assert.Equal(V(1, 0, 1, 1, 0, 1, 1, 1, 1, 0, 0, 0), Route(Vector3.zero, V(1, 0, 0, 1, -1, 0), pingpong: true, revert: true, legs: 6));
        // The steps add up to (1,0), (1,1), (0,1) and (0,0); reversed, the route runs (0,1),
        // (1,1), (1,0), (0,0).
        Assert.Equal(V(0, 1, 1, 1, 1, 0, 0, 0), Route(Vector3.zero, V(1, 0, 0, 1, -1, 0, 0, -1), revert: true));

        // Each leg faces the way it goes: right to x 1, then left to x -1.
        var patrol = Patrol(Vector3.zero, V(1, 0, -1, 0), relative: false);
        // At 0.5 s the patrol is on its first leg and faces right; at 1.5 s it is heading left.
        Engine.Wait(0.5f);
        Assert.Equal(1, patrol.transform.localScale.x);
        Engine.Wait(1f);
        Assert.Equal(-1, patrol.transform.localScale.x);
    }

    [Fact]
    public void PowerupTurnsTheHeroIntoItsPowerupFormAndAHitTurnsItBack()
    {
        Play();
        var body = Hero.GetComponent<Animator>();
        var start = body.runtimeAnimatorController.name;
        Spawn<PowerupActor>(ActorType.POWERUP, 1.5f, -1f);
        // Walking right picks up the powerup. This gives a score of 1, the powerup hero's
        // animator, two lives, and invincibility that ends within 2.2 s.
        Engine.Wait(0.6f);
        Walk(KeyCode.D, 0.5f);
        Engine.Wait(0.2f);
        Assert.Equal(1, Game.Score);
        Assert.Equal("Hero" + LoadingSceneBuilder.POWERUP_HERO_ID, body.runtimeAnimatorController.name);
        Assert.Equal(2, Hero.Life);
        Assert.True(Hero.IsInvincible);
        Engine.Wait(2.2f);
        Assert.False(Hero.IsInvincible);

        AddShadow(); // it replays the hero's steps and catches it where it stops
        Engine.Wait(2.5f);
        Walk(KeyCode.D, 0.4f);
        Engine.Wait(2f);
        // The shadow's hit costs one life but keeps the hero alive, makes it invincible again and
        // restores its original animator.
        Assert.Equal(1, Hero.Life);
        Assert.True(Hero.IsAlive);
        Assert.True(Hero.IsInvincible);
        Assert.Equal(start, body.runtimeAnimatorController.name);
    }

    [Fact]
    public void ShadowsAreSpawnedOnPickCountsBySpawnPerPicks()
    {
        Play();
        // Ten pickups are placed away from the hero and picked directly; the last four have 2
        // spawns per pick.
        var pickups = Enumerable.Range(0, 10).Select(i => Spawn<PickupActor>(ActorType.PICKUP, -5, 3.4f)).ToArray();
        Engine.Wait(0.5f);
        var shadows = new int[10];
        for (int i = 0; i < 10; i++)
        {
            if (i >= 6) pickups[i]._SpawnPerPicks = 2;
            pickups[i].InteractWithAnotherActor(Hero);
            shadows[i] = Game.ShadowCount;
        }
        Assert.Equal(10, Game.PickupPicked);
        // The counts expect shadows after picks 2 and 5 with the default setting, and after picks
        // 8 and 10 with 2.
        Assert.Equal(new[] { 0, 1, 1, 1, 2, 2, 2, 3, 3, 4 }, shadows);
    }

    static ShadowKillerPickup NextKiller()
    {
        // Waits up to 300 frames for a killer to appear; Single throws if there is none or more
        // than one.
        for (int i = 0; i < 300 && Count<ShadowKillerPickup>() == 0; i++) Engine.Frame();
        return Engine.FindAll<ShadowKillerPickup>().Single();
    }

    [Fact]
    public void ShadowKillerJumpsAcrossAndRemovesTheLastShadowWhenPickedOrDiesWhenMissed()
    {
        Play();
        Game.PickupPicked = 8;
        // At 8 picks no killer appears. At 9, with three shadows, one appears at (-5, -1.1).
        Engine.Wait(5f);
        Assert.Equal(0, Count<ShadowKillerPickup>());

        var shadows = Enumerable.Range(0, 3).Select(_ => AddShadow()).ToArray();
        Game.PickupPicked = 9;
        var killer = NextKiller();
        Assert.Equal(new Vector3(-5, -1.1f), killer.transform.position);
        float top = -2;
        // The killer's highest y is tracked until a shadow is removed, for at most 600 frames. It
        // must have jumped above -0.7 and be caught near the center.
        for (int i = 0; i < 600 && Game.ShadowCount == 3; i++) { top = Mathf.Max(top, killer.transform.position.y); Engine.Frame(); }
        Assert.Equal(2, Game.ShadowCount);
        Assert.True(top > -0.7f);
        Assert.InRange(killer.transform.position.x, -0.6f, 0.6f);
        Engine.Wait(2f);
        // Two seconds later the killer and the most recently added shadow are gone, and the other
        // two shadows remain.
        Assert.False(killer);
        Assert.False(shadows[2]);
        Assert.True(shadows[0] && shadows[1]);

        AddShadow();
        Game.PickupPicked = 18;
        killer = NextKiller();
        // At 18 picks the killer starts from the right. Left unpicked for 13 s, it crosses past x
        // -4, then vanishes without removing a shadow.
        Assert.Equal(new Vector3(5, 0.4f), killer.transform.position);
        Engine.Wait(13f);
        Assert.True(killer);
        Assert.True(killer.transform.position.x < -4);
        Engine.Wait(1.5f);
        Assert.False(killer);
        Assert.Equal(3, Game.ShadowCount);
        Game.FinishGame();
        // Only the picked killer is added to the history.
        Assert.Equal(1, Account.History.ShadowKiller);
    }

    [Fact]
    public void BonusTreasureBurstsIntoCoinsThatFallOntoThePlatformAndArePicked()
    {
        Play();
        Hero.transform.position = new Vector3(-1.5f, 1.85f); // on the middle platform
        var chest = Spawn<BonusTreasureActor>(ActorType.PICKUP_BONUS_TREASURE, 0, 1.9f);
        // The chest sits just right of the hero on the platform. Walking into it adds 2, or 3 if a
        // pickup is also taken.
        Engine.Wait(0.6f);
        Walk(KeyCode.D, 0.5f);
        int score = Game.Score;
        Assert.InRange(score, 2, 3); // the chest (and a pickup there)
        var firstSeen = new Dictionary<BonusGoldActor, float>();
        // Each coin's height is recorded on the frame it first appears. All must appear above y 3,
        // and there must be 10 to 14 of them.
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            foreach (var coin in Engine.FindAll<BonusGoldActor>().Where(c => !firstSeen.ContainsKey(c))) firstSeen[coin] = coin.transform.position.y;
        }
        // Walking right and then left picks some coins. The rest must lie on the platform, and
        // each picked coin adds exactly one point.
        Walk(KeyCode.D, 0.5f);
        Walk(KeyCode.A, 1f);
        Assert.False(chest);
        Assert.True(Game.RewardedAdsPlayed);
        Assert.InRange(firstSeen.Count, 10, 14);
        Assert.All(firstSeen.Values, y => Assert.True(y > 3));
        var left = Engine.FindAll<BonusGoldActor>();
        Assert.All(left, c => Assert.InRange(c.transform.position.y, 1.6f, 2.6f));
        Assert.True(left.Count < firstSeen.Count);
        Assert.Equal(firstSeen.Count - left.Count, Game.Score - score);
    }

    [Fact]
    public void DiamondAndBonusGoldAddTheirScoreAndAnUnpickedPortalDiesAfterTenSeconds()
    {
        Play();
        // The portal is placed off the hero's path. Walking right collects the diamond and the
        // bonus gold for a score of 6.
        var portal = Spawn<PortalActor>(ActorType.PORTAL, -4, 0.4f);
        Spawn<Actor>(ActorType.DIAMOND, 1.5f, -1f);
        Spawn<Actor>(ActorType.PICKUP_BONUS_GOLD, 2.5f, -1f);
        Engine.Wait(0.6f);
        Walk(KeyCode.D, 1.2f);
        Assert.Equal(6, Game.Score);
        // Counting from the spawn, the portal is still there after 0.6 + 1.2 + 8.2 = 10 s and gone
        // one second later.
        Engine.Wait(8.2f);
        Assert.True(portal);
        Engine.Wait(1f);
        Assert.False(portal);
        Assert.Equal(6, Game.Score);
    }

    [Fact]
    public void SecretPathOpensAfterEnoughHeroStepsAndItsSpaceFadesTheCover()
    {
        Play();
        var path = Engine.FindAll<SecretPath>().Single();
        Engine.Tap(KeyCode.Space); // a jump through the trigger steps on it going up and coming down
        Engine.Wait(1.5f);
        // One jump is not enough; the second opens the path and shows its open group.
        Assert.False(path.IsOpen);
        Engine.Tap(KeyCode.Space);
        Engine.Wait(1.5f);
        Assert.True(path.IsOpen);
        Assert.True(path._OpenGroup.activeSelf);

        Hero.transform.position = new Vector3(0, 5); // lands on the opened ledge, inside the secret space
        Engine.Wait(0.5f);
        // The hero lands at y 4.85. Inside the space the cover's alpha is 0.5, and walking out
        // sets it back to 1.
        Assert.Equal(4.85f, Hero.transform.position.y, 2);
        Assert.Equal(0.5f, path._PathCover.color.a);
        Walk(KeyCode.D, 1f);
        Assert.Equal(1f, path._PathCover.color.a);

        var trigger = path._pathTrigger[0];
        var needed = new HashSet<int>();
        // Over seeds 0 to 7 the path is reset and a pickup enters the trigger first. The hero then
        // enters until the path opens, and the number of entries needed must be 3 for some seeds
        // and 4 for the others.
        for (int seed = 0; seed < 8; seed++)
        {
            UnityEngine.Random.InitState(seed);
            path.ResetPath();
            trigger.OnTriggerEnter2D(Spawn<PickupActor>(ActorType.PICKUP, -5, 3.4f).GetComponent<Collider2D>());
            int steps = 0;
            while (!path.IsOpen && steps < 10) { trigger.OnTriggerEnter2D(Hero.GetComponent<Collider2D>()); steps++; }
            needed.Add(steps);
        }
        Assert.Equal(new[] { 3, 4 }, needed.OrderBy(n => n));

        // A shadow in the secret space fades the cover too, and moving it out restores it.
        var shadow = Spawn<ShadowActor>(ActorType.SHADOW, 0, 4.85f);
        Engine.Wait(0.2f);
        Assert.Equal(0.5f, path._PathCover.color.a);
        shadow.transform.position = new Vector3(0, 2);
        Engine.Wait(0.2f);
        Assert.Equal(1f, path._PathCover.color.a);
    }

    [Fact]
    public void SceneryDriftsTurnsBackHidesOrdersFollowsTheHeroAndShowsARandomText()
    {
        Play();
        var clouds = Engine.FindAll<Cloud>();
        Assert.Equal(2, clouds.Count);
        // The sorting order is -100 minus ten times the height, so a cloud at y 3.5 gets -135.
        Assert.All(clouds, c => Assert.Equal(-100 - (int)(c.transform.position.y * 10), c.GetComponent<SpriteRenderer>().sortingOrder));
        var start = clouds.Select(c => c.transform.position.x).ToArray();
        Engine.Wait(5f);
        // In 5 s each cloud drifts between 0.4 and 0.6, in either direction.
        for (int i = 0; i < 2; i++) Assert.InRange(Mathf.Abs(clouds[i].transform.position.x - start[i]), 0.4f, 0.6f);
        clouds[0].transform.localPosition = new Vector3(6.05f, 3.5f);
        clouds[1].transform.localPosition = new Vector3(-6.05f, 3.5f);
        // Placed just past ±6.05, the clouds are found within 5 and 6 of the edge and must then be
        // moving back toward the center.
        Engine.Wait(3f);
        var edge = clouds.Select(c => c.transform.position.x).ToArray();
        Engine.Wait(1f);
        Assert.InRange(edge[0], 5f, 6f);
        Assert.InRange(edge[1], -6f, -5f);
        Assert.True(clouds[0].transform.position.x < edge[0] && clouds[1].transform.position.x > edge[1]);

        // The true argument must include inactive objects, since the decoration without random x
        // is found and asserted inactive.
        var decorations = Engine.FindAll<SceneDecoration>(true);
        // The decoration with random x is active at a nonzero x within ±5.
        var tree = decorations.Single(d => d._RandomX);
        Assert.True(tree.gameObject.activeInHierarchy);
        Assert.InRange(tree.transform.position.x, -5f, 5f);
        Assert.NotEqual(0f, tree.transform.position.x);
        Assert.False(decorations.Single(d => !d._RandomX).gameObject.activeInHierarchy);

        var stage = Engine.FindAll<StageControl>().Single();
        Hero.transform.position = new Vector3(-2, 1.85f); // up on the middle platform
        Engine.Wait(0.5f);
        // rise is the baseline minus the hero's height. Layer 0 stays at -3, and layers 1 and 2
        // move by 0.1 × rise × 1.2 and 1.4. For a rise of -2, layer 1 sits at -2.24.
        float rise = stage._BaseLine - Hero.transform.position.y;
        Assert.Equal(-3f, stage._Layers[0].position.y, 3);
        Assert.Equal(-2f + 0.1f * rise * 1.2f, stage._Layers[1].position.y, 3);
        Assert.Equal(-1f + 0.1f * rise * 1.4f, stage._Layers[2].position.y, 3);

        // The text shown must be one of the component's listed texts.
        var text = Engine.FindAll<RandomText>().Single();
        Assert.Contains(text.GetComponent<TextMesh>().text, text._Texts);
    }
}
