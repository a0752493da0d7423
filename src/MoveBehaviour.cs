/*
 * Drives a Rigidbody2D from input or automatically. Move sets horizontal velocity from the sign of
 * a direction, and Jump clears vertical velocity and pushes against gravity. Every Update then
 * clamps local horizontal speed to a cap that rises while dashing. SpeedScale multiplies move
 * speed, jump force and that cap together. The rigidbody is fetched in Start, so Jump and Move
 * fail with a null reference if called before Start runs.
 */
using UnityEngine;

/// <summary>
/// Description: Behavior for Game Object that can be moved by user's input.
/// </summary>
public class MoveBehaviour : MonoBehaviour
{
    private Rigidbody2D _rigidbody;

    /// <summary>
    /// Move Object Automatically without any external calls.
    /// </summary>
    public bool _AutoMove = false;

    public bool _DashEnabled = false;

    public float _JumpForceScale = 10;

    public float _MoveForceScale = 1;

    public float _AutoMoveDirection = 1;

    public float _MaxForwardSpeed = 2;

    public float _GravityScale = 1;

    public float _DashForceScale = 1.5f;

    public float _DashSpeedScale = 1.5f;

    private float _speedScale = 1;
    public float SpeedScale
    {
        get { return _speedScale; }
        set { _speedScale = value; }
    }

    // Use this for initialization
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(_AutoMove)
        {
            Move( _AutoMoveDirection );
        }
        adjustSpeed();
    }

    public void Jump()
    {
        //Clear velocity on Y axis first;
        var currentVelocity = _rigidbody.velocity;
        // Works in the object's local frame, so the cleared "vertical" component follows the
        // object's rotation rather than world up.
        currentVelocity = transform.InverseTransformDirection( currentVelocity );
        currentVelocity.y = 0;
        currentVelocity = transform.TransformDirection( currentVelocity );
        _rigidbody.velocity = currentVelocity;

        // Physics2D.gravity points down, so negating it gives an upward force; with default
        // gravity (0,-9.81), a gravity scale of 1 and a jump scale of 10 this is about 98 units of
        // force applied once.
        var force = Physics2D.gravity * _GravityScale * _speedScale;
        _rigidbody.AddForce( force * _JumpForceScale * -1 );
    }

    public void Move( float dir )
    {
        float directionScale = 1;
        var currentVelocity = _rigidbody.velocity;

        if(dir > 0)
        {
            directionScale = 1;
        }
        else if(dir < 0)
        {
            directionScale = -1;
        }
        else
        {
            directionScale = 0;
        }
        // Only the sign of dir matters; e.g. dir 0.3 and dir 5 both give full speed 2, and 0 stops
        // horizontal motion. Move writes world X directly, while adjustSpeed clamps local X.
        currentVelocity.x = _MaxForwardSpeed * directionScale;

        if(_DashEnabled)
        {
            // Move uses _DashForceScale while the cap uses _DashSpeedScale; with both at 1.5 a
            // dash sets 3 and the cap is also 3, so the clamp leaves it alone.
            currentVelocity.x *= _DashForceScale;
        }
        currentVelocity.x *= _speedScale;
        _rigidbody.velocity = currentVelocity;

    }

    public void Dash( bool enableDash )
    {
        _DashEnabled = enableDash;
    }

    private void adjustSpeed()
    {
        var currentVelocity = _rigidbody.velocity;
        currentVelocity = transform.InverseTransformDirection( currentVelocity );

        // E.g. speed 2, dashing at 1.5 and SpeedScale 1 give a cap of 3; a local X of -4 is set to
        // -3 and the Y component is kept.
        float maxSpeed = _MaxForwardSpeed * (_DashEnabled ? _DashSpeedScale : 1) * _speedScale;
        //constantly check if the local x speed out of control
        if(Mathf.Abs( currentVelocity.x ) > maxSpeed)
        {
            currentVelocity.x = maxSpeed * ( currentVelocity.x > 0 ? 1 : -1 );
            currentVelocity = transform.TransformDirection( currentVelocity );
            _rigidbody.velocity = currentVelocity;
        }

    }

}
