/*
 * Runs a small state machine for any game character. Start calls InitActor and then Born, and each
 * switchState exits the current ActorState before entering a freshly built one. Each ActorState
 * holds delegates bound back to this actor's enter, update and exit methods, and FixedUpdate
 * forwards the physics tick to whichever state is current. Collisions and triggers with other
 * actors are routed through the current state, so only states that wire those delegates react to
 * them. Animator callbacks arrive through OnEnterAnimationState and OnExitAnimationState, which
 * subclasses override to advance the logic state when an animation starts or ends.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
    public const string TAG = "Actor";
    public const string EVENT_BORN = "Event.Actor.Born";
    public const string EVENT_DEAD = "Event.Actor.Dead";

    public const string STATE_BORN = "BORN";
    public const string STATE_ALIVE = "ALIVE";
    public const string STATE_DEAD = "DEAD";

    public const string ANIMATION_STATE_BORN = "Born";
    public const string ANIMATION_STATE_ALIVE = "Alive";
    public const string ANIMATION_STATE_DEAD = "Dead";
    public const string ANIMATION_STATE_DEAD_DONE = "DeadDone";
    public const string ANIMATION_STATE_REVIVE = "Revive";
    public const string ANIMATION_STATE_CAST_SKILL = "CastSkill";
    public const string ANIMATION_STATE_TRANSFORM = "Transform";

    /// <summary>
    /// Set in the inspector and exposed read-only through Type, which other actors switch on to
    /// decide how to react to this one.
    /// </summary>
    [SerializeField]
    private ActorType _actorType;
    public ActorType Type
    {
        get
        {
            return _actorType;
        }
    }

    public virtual string DeadEvent
    {
        get
        {
            return EVENT_DEAD;
        }
    }

    public virtual string BornEvent
    {
        get
        {
            return EVENT_BORN;
        }
    }

    protected ActorState _currentState;

    /// <summary>
    /// Order matters: setup done in InitActor is complete before entering the born state fires the
    /// born event.
    /// </summary>
    public virtual void Start()
    {
        InitActor();
        Born();
    }

    public virtual void InitActor()
    {
        this.tag = TAG;
    }

    /// <summary>
    /// States run their update delegate only while IsReady is true, so a state that never sets it
    /// gets no ticks here.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (null != _currentState)
        {
            _currentState.FixedUpdate(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// The actor is looked up on the object that owns the hit rigidbody rather than on the hit
    /// collider, so colliders on child objects still resolve to their actor; hits without a
    /// rigidbody are ignored.
    /// </summary>
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (null == collision.rigidbody)
        {
            return;
        }
        var actor = collision.rigidbody.gameObject.GetComponent<Actor>();
        if (null != actor)
        {
            _currentState.CollideWithAnotherActor(actor, collision);
        }
    }

    /// <summary>
    /// Unlike collisions, triggers look for the actor on the collider's own object only.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D another)
    {
        var actor = another.GetComponent<Actor>();
        if (null != actor)
        {
            _currentState.InteractWithAnotherActor(actor);
        }
    }

    public virtual void CollideWithAnotherActor(Actor anotherActor, Collision2D collision)
    {
        //nothing...
    }

    public virtual void InteractWithAnotherActor(Actor anotherActor)
    {
        //nothing...
    }

    /// <summary>
    /// Factory hook for subclasses; every switch builds a new state object, so IsReady and
    /// delegates never carry over from the previous state.
    /// </summary>
    protected virtual ActorState createActorState(string name)
    {
        return new ActorState(this, name);
    }

    protected virtual ActorState createBornState()
    {
        var ret = createActorState(STATE_BORN);
        ret.OnEnter = this.OnEnterBornState;
        ret.UpdateState = this.UpdateBornState;
        ret.OnExit = this.OnExitBornState;
        return ret;
    }

    /// <summary>
    /// Only the alive state wires the collision and interaction delegates, so contacts in any other
    /// state do nothing.
    /// </summary>
    protected virtual ActorState createAliveState()
    {
        var ret = createActorState(STATE_ALIVE);
        ret.OnEnter = this.OnEnterAliveState;
        ret.UpdateState = this.UpdateAliveState;
        ret.OnExit = this.OnExitAliveState;
        ret.OnCollideWithAnotherActor = this.CollideWithAnotherActor;
        ret.OnInteractWithAnotherActor = this.InteractWithAnotherActor;
        return ret;
    }

    protected virtual ActorState createDeadState()
    {
        var ret = createActorState(STATE_DEAD);
        ret.OnEnter = this.OnEnterDeadState;
        ret.UpdateState = this.UpdateDeadState;
        ret.OnExit = this.OnExitDeadState;
        return ret;
    }

    /// <summary>
    /// IsReady is cleared before OnExit runs, so the old state ignores ticks and contacts from then
    /// on, even though it stays referenced until enterNewState replaces it.
    /// </summary>
    protected virtual void exitCurrentState()
    {
        if (null != _currentState)
        {
            _currentState.IsReady = false;
            _currentState.Exit();
        }
    }

    protected virtual void enterNewState(ActorState newState)
    {
        _currentState = newState;
        _currentState.Enter();
    }

    /// <summary>
    /// Exit always comes before enter, and the new state's OnEnter already sees _currentState
    /// pointing at itself, which lets the enter handlers set _currentState.IsReady.
    /// </summary>
    protected virtual void switchState(ActorState newState)
    {
        exitCurrentState();
        enterNewState(newState);
    }

    public virtual void Born()
    {
        switchState(createBornState());
    }

    /// <summary>
    /// The born state is made ready at once, so its update delegate ticks; leaving it is up to
    /// subclasses, for example on an animation callback.
    /// </summary>
    public virtual void OnEnterBornState()
    {
        _currentState.IsReady = true;
        Debug.LogFormat("BORN => {0}", BornEvent);
        ZALVINORControlCenter.Instance.FireEvent(BornEvent, this);
    }

    public virtual void UpdateBornState(float deltaTime)
    {
        //nothing here...
    }

    public virtual void OnExitBornState()
    {
        //nothing here...
    }

    public virtual void GoAlive()
    {
        switchState(createAliveState());
    }

    public virtual void OnEnterAliveState()
    {
        _currentState.IsReady = true;
    }

    public virtual void UpdateAliveState(float deltaTime)
    {
        //nothing here...
    }

    public virtual void OnExitAliveState()
    {
        //nothing here...
    }

    public virtual void Dead()
    {
        switchState(createDeadState());
    }

    /// <summary>
    /// The dead state never sets IsReady, so UpdateDeadState receives no ticks through ActorState.
    /// </summary>
    public virtual void OnEnterDeadState()
    {
        Debug.LogFormat("DEAD => {0}", DeadEvent);
        ZALVINORControlCenter.Instance.FireEvent(DeadEvent, this);
    }

    public virtual void UpdateDeadState(float deltaTime)
    {
        //nothing here...
    }

    public virtual void OnExitDeadState()
    {
        //nothing here...
    }

    /// <summary>
    /// Facing works by mirroring: true sets scale.x to -1 and false sets it to 1, which discards
    /// any other x scale magnitude.
    /// </summary>
    protected virtual void flip(bool v)
    {
        var scale = transform.localScale;
        scale.x = v ? -1f : 1f;
        transform.localScale = scale;
    }

    /// <summary>
    /// Called by ActorAnimationState with its configured state name; a name without a case here,
    /// such as the CastSkill constant, is ignored.
    /// </summary>
    public virtual void OnEnterAnimationState(Animator animator, string stateName)
    {
        switch (stateName)
        {
            case ANIMATION_STATE_BORN:
                onEnterAnimationBornState();
                break;
            case ANIMATION_STATE_ALIVE:
                onEnterAnimationAliveState();
                break;
            case ANIMATION_STATE_DEAD:
                onEnterAnimationDeadState();
                break;
            case ANIMATION_STATE_DEAD_DONE:
                onEnterAnimationDeadDoneState();
                break;
            case ANIMATION_STATE_REVIVE:
                onEnterAnimationReviveState();
                break;
            case ANIMATION_STATE_TRANSFORM:
                onEnterAnimationTransformState();
                break;
        }
    }

    public virtual void OnExitAnimationState(Animator animator, string stateName)
    {
        switch (stateName)
        {
            case ANIMATION_STATE_BORN:
                onExitAnimationBornState();
                break;
            case ANIMATION_STATE_ALIVE:
                onExitAnimationAliveState();
                break;
            case ANIMATION_STATE_DEAD:
                onExitAnimationDeadState();
                break;
            case ANIMATION_STATE_DEAD_DONE:
                onExitAnimationDeadDoneState();
                break;
            case ANIMATION_STATE_REVIVE:
                onExitAnimationReviveState();
                break;
            case ANIMATION_STATE_TRANSFORM:
                onExitAnimationTransformState();
                break;
        }
    }

    /// <summary>
    /// Empty by default; subclasses override the hooks they need, as HeroActor does for Born,
    /// DeadDone, Revive and Transform.
    /// </summary>
    protected virtual void onEnterAnimationBornState()
    {

    }

    protected virtual void onEnterAnimationAliveState()
    {

    }

    protected virtual void onEnterAnimationDeadState()
    {

    }

    protected virtual void onEnterAnimationDeadDoneState()
    {

    }

    protected virtual void onEnterAnimationReviveState()
    {

    }

    protected virtual void onEnterAnimationTransformState()
    {

    }

    protected virtual void onExitAnimationBornState()
    {

    }

    protected virtual void onExitAnimationAliveState()
    {

    }

    protected virtual void onExitAnimationDeadState()
    {

    }

    protected virtual void onExitAnimationDeadDoneState()
    {

    }

    protected virtual void onExitAnimationReviveState()
    {

    }

    protected virtual void onExitAnimationTransformState()
    {

    }
}
