/*
 * Drives the player's hero on top of the Actor state machine and adds revive and transform states
 * to born, alive and dead. While alive, each physics tick updates ground contact from the Foot,
 * reads GamePad movement and jump commands, and feeds the animator. Contact with mobs or shadows
 * costs one life: at zero the hero dies, otherwise it falls back to its starting form through the
 * transform state. PowerUp and Revive raise life, capped at MAX_LIFE. Transform and revive both
 * end with temporary invincibility that a delayed callback clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroActor : Actor, IGIIEventObserver, IGIIEventObserverEx
{
    public const string EVENT_BORN = "Event.Hero.Born";
    public const string EVENT_DEAD = "Event.Hero.Dead";

    public const string EVENT_DEAD_DONE = "Event.Hero.Dead.Done";
    public const string EVENT_REVIVE = "Event.Hero.Revive";
    public const string EVENT_REVIVE_DONE = "Event.Hero.Revive.Done";
    public const string EVENT_REVIVE_READY = "Event.Hero.Revive.Ready";

    public const string EVENT_TRANSFORM = "Event.Hero.Transform";
    public const string EVENT_TRANSFORM_DONE = "Event.Hero.Transform.Done";
    public const string EVENT_TRANSFORM_READY = "Event.Hero.Transform.Ready";

    const string ANIMATOR_STATE_PAR_IN_AIR = "InAir";
    const string ANIMATOR_STATE_PAR_X_SPEED = "XSpeed";
    const string ANIMATOR_STATE_PAR_DEAD = "Dead";
    const string ANIMATOR_STATE_PAR_REVIVE = "Revive";
    const string ANIMATOR_STATE_PAR_TRANSFORM = "Transform";
    const string ANIMATOR_STATE_SMOKE = "Smoke";

    const float INVINCIBLE_DURATION = 2f;
    const int MAX_LIFE = 2;

    public const string STATE_REVIVE = "REVIVE";
    public const string STATE_TRANSFORM = "TRANSFORM";

    private Rigidbody2D _rigidbody;
    private MoveBehaviour _moveBehaviour;
    /// <summary>
    /// Holds 1 after a grounded jump and 2 after the air jump; a further press is refused until the
    /// hero jumps from the ground again.
    /// </summary>
    private int _jumpCounter;

    private Bounds _bounds;
    [SerializeField]
    private SpriteRenderer _bodyRenderer;

    [SerializeField]
    private Animator _bodyAnimator;
    [SerializeField]
    private Animator _tranformEffectAnimator;

    [SerializeField]
    private float _height = 0.7f;
    [SerializeField]
    private Foot _foot;
    public Transform _CursePosition;

    /// <summary>
    /// Animator speed takes only three values: above 1 gives 2, below 1 gives 0.5, and exactly 1
    /// gives 1. For example, a scale of 1.3 plays animations at double speed while movement uses
    /// 1.3.
    /// </summary>
    public float SpeedScale
    {
        set
        {
            _moveBehaviour.SpeedScale = value;
            if (value > 1)
            {
                _bodyAnimator.speed = 2f;
            }
            else if (value < 1)
            {
                _bodyAnimator.speed = 0.5f;
            }
            else
            {
                _bodyAnimator.speed = value;
            }
        }
    }

    /// <summary>
    /// Seconds spent descending while airborne, added in fixed steps and used to scale the landing
    /// shake.
    /// </summary>
    private float _dropTime;
    //walk/jump related.
    private bool _onGround;

    private bool _isInvincible;

    [SerializeField]
    private Material _OutlineMaterial;

    public override string DeadEvent
    {
        get
        {
            return EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return EVENT_BORN;
        }
    }

    /// <summary>
    /// True only once the alive state is ready, so the hero takes no damage while being born,
    /// dying, reviving or transforming.
    /// </summary>
    public bool IsAlive
    {
        get
        {
            return _currentState.IsReady && _currentState.StateName == STATE_ALIVE;
        }
    }

    [SerializeField]
    private string ANIMATOR_STATE_DEAD_DONE = "DeadDone";
    [SerializeField]
    private string ANIMATOR_STATE_REVIVE = "Revive";

    public bool IsInvincible
    {
        get
        {
            return _isInvincible;
        }
        private set
        {
            _isInvincible = value;
        }
    }

    public static HeroActor ActiveHero
    {
        get
        {
            return SingletonMonoBehaviour<HeroActor>.Instance;
        }
    }

    [SerializeField]
    private int _life = 1;
    public int Life
    {
        get
        {
            return _life;
        }
        // Values above MAX_LIFE are clamped to 2, but there is no lower clamp, so the death check
        // in onInteractWithMob uses <= 0.
        private set
        {
            _life = value;
            if (_life > MAX_LIFE)
            {
                _life = MAX_LIFE;
            }
        }
    }

    /// <summary>
    /// _startHeroId is the form picked from the account inventory for this battle and is where
    /// damage sends the hero back; _currentHeroId is the form shown now.
    /// </summary>
    int _startHeroId;
    int _currentHeroId;

    public override void InitActor()
    {
        base.InitActor();
        Life = 1;
        _OutlineMaterial = _bodyRenderer.material;
        IsInvincible = false;

        _rigidbody = GetComponent<Rigidbody2D>();
        _moveBehaviour = GetComponent<MoveBehaviour>();
        _bounds = GetComponent<BoxCollider2D>().bounds;

        var heroType = GameApplication.Instance.CurrentAccount.Inventory.HeroInBattle;
        var hero = DataConfig.Instance.GetHeroData(heroType);
        _startHeroId = _currentHeroId = hero.HeroId;

        // The controller is cleared here, and the chosen hero's controller is assigned later
        // through a zero-delay StartCoroutineDelay.
        _bodyAnimator.runtimeAnimatorController = null;

        this.StartCoroutineDelay(() =>
        {
            _bodyAnimator.runtimeAnimatorController = SpriteManager.Instance.GetHeroAnimator(hero.HeroId);
        }, 0);
    }

    void OnEnable()
    {
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(this);
    }

    void OnDisable()
    {
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);
    }

    /// <summary>
    /// Compares against the previous tick's _onGround, so landing fires once, on the first tick the
    /// foot reports ground after being airborne.
    /// </summary>
    private void updateOnGroundState()
    {
        bool onGround = _foot.OnGround;
        //When drop down start count the dropTime, otherwise clear it.
        if (!onGround)
        {
            //Exclude the jump up state.
            if (_rigidbody.velocity.y < 0.01f)
            {
                _dropTime += Time.fixedDeltaTime;
            }
            else
            {
                _dropTime = 0;
            }
        }

        //Land happen When drop on ground
        if (!_onGround && onGround)
        {
            // Because rising resets the timer, only the descent counts. For example, 0.8 s of
            // falling gives a shake of 0.25 × 0.8 = 0.2.
            landing(_dropTime);
            _dropTime = 0;
        }

        _onGround = onGround;
    }

    /// <summary>
    /// Box-casts the collider's own box downward on the GameWorld layer for extents.y × _height.
    /// For example, extents.y of 0.5 with the default 0.7 gives a 0.35 probe. The bounds are
    /// re-read each call because the collider moves.
    /// </summary>
    private bool testOnGround()
    {
        bool ret = false;
        _bounds = GetComponent<BoxCollider2D>().bounds;
        Vector2 pos = new Vector2(_bounds.center.x, _bounds.center.y);
        float distance = _bounds.extents.y * _height;
        RaycastHit2D hitInfo = Physics2D.BoxCast(pos, _bounds.extents, 0, transform.up * -1, distance, LayerMask.GetMask("GameWorld"));
        if (hitInfo)
        {
            ret = true;
        }

        return ret;
    }

    private void updateInput()
    {
        //update movement
        var moveX = GamePad.Instance.GetCommand(GamePad.COMMAND_TYPE.MOVE);
        //No move on the air.
        if (!_onGround && moveX == 0)
        {
            //nothing...
        }
        else
        {
            // In the air, Move is skipped only when there is no input, so steering in the air
            // still works.
            _moveBehaviour.Move(moveX);
        }

        //Hero flip
        if (moveX != 0)
        {
            // Only nonzero input changes facing, so the hero keeps its last facing when input
            // stops.
            flip(moveX < 0);
        }

        //update jump
        var jump = GamePad.Instance.GetCommand(GamePad.COMMAND_TYPE.JUMP) > 0;
        if (jump)
        {
            if (_onGround)
            {
                _jumpCounter = 1;
                _moveBehaviour.Jump();
                // The jump command is consumed only when a jump actually happens; a refused press
                // is left unconsumed.
                GamePad.Instance.ConsumeJumpCmd();
            }
            else
            {
                if (_jumpCounter == 1)
                {
                    _jumpCounter++;
                    _moveBehaviour.Jump();
                    GamePad.Instance.ConsumeJumpCmd();
                    _bodyAnimator.SetTrigger("DoubleJump");
                }
            }
        }
    }

    private void landing(float dropTime)
    {
        Debug.LogFormat("Drop time: {0}", dropTime);
        // The shake strength grows linearly with how long the hero was falling.
        Camera.main.GetComponent<CameraControl>().ShakeCamera(0.25f * dropTime);
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_HERO_LAND_15);
    }

    public void onDeadDone()
    {
        // Restores the normal update mode set on death and announces that death is complete; it is
        // reached by entering the DeadDone animation state.
        _bodyAnimator.updateMode = AnimatorUpdateMode.Normal;
        ZALVINORControlCenter.Instance.FireEvent(EVENT_DEAD_DONE, this);
    }

    /// <summary>
    /// After a death, Life goes from 0 back to 1. The revive state is never made ready, so input
    /// and contacts are ignored until the Revive animation exits and onReviveDone enters alive.
    /// </summary>
    public void Revive()
    {
        Life++;
        switchState(createReviveState());
    }

    private void onReviveDone()
    {
        GoAlive();
    }

    private void onRevivedReady()
    {
        IsInvincible = false;
    }

    /// <summary>
    /// A life is gained only when leaving the starting form. For example, with Life 1 in the start
    /// form, PowerUp(X) gives Life 2 and form X; a later PowerUp(Y) only changes the form; PowerUp
    /// with the current id does nothing.
    /// </summary>
    public void PowerUp(int heroId)
    {
        if (_currentHeroId != heroId)
        {
            if(_currentHeroId == _startHeroId)
            {
                Life++;
            }

            ChangeTo(heroId);
        }
    }

    /// <summary>
    /// Does nothing when the hero is already in that form, so damage taken in the starting form
    /// never triggers a transform.
    /// </summary>
    public void ChangeTo(int heroId)
    {
        if (_currentHeroId != heroId)
        {
            _currentHeroId = heroId;
            HeroTransform();
        }
    }

    public void HeroTransform()
    {
        switchState(createTransformState());
    }

    /// <summary>
    /// Runs 0.1 after the transform state is entered. It loads the new form's controller, starts it
    /// on Run and calls GoAlive, which exits the transform state and starts the invincibility
    /// window.
    /// </summary>
    void onHeroTransformDone()
    {
        _bodyAnimator.runtimeAnimatorController = SpriteManager.Instance.GetHeroAnimator(_currentHeroId);
        _bodyAnimator.Play("Run");
        GoAlive();
    }

    void onHeroTransformReady()
    {
        IsInvincible = false;
    }

    /// <summary>
    /// Skipped until the delayed controller assignment in InitActor has initialised the animator.
    /// </summary>
    private void updateAnimatorState()
    {
        if (_bodyAnimator.isInitialized)
        {
            _bodyAnimator.SetBool(ANIMATOR_STATE_PAR_IN_AIR, !_onGround);
            _bodyAnimator.SetFloat(ANIMATOR_STATE_PAR_X_SPEED, Mathf.Abs(_rigidbody.velocity.x));
        }
    }

    /// <summary>
    /// Builds a new HeroState from the current position, scale and sprite on every read.
    /// </summary>
    public HeroState CurrentState
    {
        get
        {
            return new HeroState
            {
                Position = transform.position,
                Scale = transform.localScale,
                BodySprite = _bodyRenderer.sprite
            };
        }
    }

    /// <summary>
    /// Only shadows and the three mob types matter; shadows are handled exactly like mobs, and
    /// every other actor type is ignored.
    /// </summary>
    public override void InteractWithAnotherActor(Actor anotherActor)
    {
        switch (anotherActor.Type)
        {
            case ActorType.SHADOW:
                onInteractWithShadow(anotherActor as ShadowActor);
                break;
            case ActorType.FLY_MOB:
            case ActorType.MOB_MINION:
            case ActorType.MOB:
                onInteractWithMob(anotherActor as MobActor);
                break;
        }
    }

    void onInteractWithShadow(ShadowActor shadow)
    {
        onInteractWithMob(shadow);
    }

    /// <summary>
    /// Damage needs a live mob, an alive hero and no invincibility. For example, Life 2 drops to 1
    /// and the hero returns to its starting form with transform invincibility, while Life 1 drops
    /// to 0 and the hero dies.
    /// </summary>
    void onInteractWithMob(MobActor mob)
    {
        if (mob.IsLive && IsAlive && !IsInvincible)
        {
            Life--;
            Debug.LogWarningFormat("[{1:F4}] LIFE: {0}", Life, Time.realtimeSinceStartup);
            if (Life <= 0)
            {
                Dead(); // hero dead
            }
            else
            {
                ChangeTo(_startHeroId); // lowest hero
            }
        }
    }

    /// <summary>
    /// Reparents the curse under _CursePosition and zeroes its local position, so it follows the
    /// hero from then on.
    /// </summary>
    public virtual void OnSpeedCurse(CurseActor curse)
    {
        //bind to hero & follow-up.
        curse.transform.parent = _CursePosition;
        curse.transform.localPosition = Vector3.zero;
    }

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_HERO_BORN_14);
    }

    public override void UpdateAliveState(float deltaTime)
    {
        base.UpdateAliveState(deltaTime);
        updateOnGroundState();
        updateInput();
        updateAnimatorState();
    }

    public override void OnEnterDeadState()
    {
        base.OnEnterDeadState();
        // UnscaledTime lets the death animation play regardless of Time.timeScale until onDeadDone
        // restores Normal.
        _bodyAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        _bodyAnimator.SetTrigger(ANIMATOR_STATE_PAR_DEAD);
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_HERO_DIE_05);
        ZALVINORControlCenter.Instance.FireEvent(EVENT_DEAD, this);
        GameCounter.CurrentGame.AddHeroKilled(this);
    }

    /// <summary>
    /// No update or contact handlers are wired and IsReady is never set, so the hero stays passive
    /// until the animation callback ends revival.
    /// </summary>
    protected virtual ActorState createReviveState()
    {
        var ret = createActorState(STATE_REVIVE);
        ret.OnEnter = OnEnterReviveState;
        ret.OnExit = OnExitReviveState;
        return ret;
    }

    public virtual void OnEnterReviveState()
    {
        _bodyAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        _bodyAnimator.SetTrigger(ANIMATOR_STATE_PAR_REVIVE);
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_HERO_BORN_14);
        ZALVINORControlCenter.Instance.FireEvent(EVENT_REVIVE, this);
    }

    /// <summary>
    /// Leaving revive grants invincibility, which onRevivedReady clears after a delay of 2.
    /// </summary>
    public virtual void OnExitReviveState()
    {
        _bodyAnimator.updateMode = AnimatorUpdateMode.Normal;
        IsInvincible = true;
        this.StartCoroutineDelay(onRevivedReady, INVINCIBLE_DURATION);
        ZALVINORControlCenter.Instance.FireEvent(EVENT_REVIVE_DONE, this);
    }

    protected virtual ActorState createTransformState()
    {
        var ret = createActorState(STATE_TRANSFORM);
        ret.OnEnter = OnEnterTransformState;
        ret.OnExit = OnExitTransformState;
        return ret;
    }

    /// <summary>
    /// The hero is invincible from the start of the transform, and the delayed onHeroTransformDone
    /// then calls GoAlive, which exits this state.
    /// </summary>
    public virtual void OnEnterTransformState()
    {
        _tranformEffectAnimator.Play(ANIMATOR_STATE_SMOKE);
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_HERO_BORN_14);
        ZALVINORControlCenter.Instance.FireEvent(EVENT_TRANSFORM, this);
        IsInvincible = true;
        this.StartCoroutineDelay(onHeroTransformDone, 0.1f);
    }

    /// <summary>
    /// Invincibility is set again here and cleared by onHeroTransformReady after 2, so the window
    /// counts from the end of the transform.
    /// </summary>
    public virtual void OnExitTransformState()
    {
        IsInvincible = true;
        this.StartCoroutineDelay(onHeroTransformReady, INVINCIBLE_DURATION);
        ZALVINORControlCenter.Instance.FireEvent(EVENT_TRANSFORM_DONE, this);
    }

    /// <summary>
    /// The end of the Born animation is what moves the hero into the alive state, so that animator
    /// state needs exit events enabled.
    /// </summary>
    protected override void onExitAnimationBornState()
    {
        base.onExitAnimationBornState();
        GoAlive();
    }

    protected override void onEnterAnimationDeadDoneState()
    {
        base.onEnterAnimationDeadDoneState();
        onDeadDone();
    }

    protected override void onExitAnimationReviveState()
    {
        base.onExitAnimationReviveState();
        onReviveDone();
    }

    protected override void onEnterAnimationTransformState()
    {
        Debug.LogFormat("Transform begin: {0:F4}", Time.realtimeSinceStartup);
    }

    protected override void onExitAnimationTransformState()
    {
        Debug.LogFormat("Transform done: {0:F4}", Time.realtimeSinceStartup);
    }

    #region IGIIEventObserver implementation
    /// <summary>
    /// Always returns true; the portal death event is received but causes no action.
    /// </summary>
    public bool OnEvent(IGIIEvent zalvinorEvent)
    {
        switch (zalvinorEvent.Name)
        {
            case PortalActor.EVENT_DEAD:
                break;
        }
        return true;
    }

    /// <summary>
    /// A new array is built on every read.
    /// </summary>
    public IList<string> InterestedEvents
    {
        get
        {
            return new string[]{
                PortalActor.EVENT_DEAD
            };
        }
    }
    #endregion
}
