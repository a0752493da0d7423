/*
 * Drifts a background cloud along local X at a randomised speed and direction. Start jitters its
 * position and picks a speed and direction. Once its world X passes ±_XBoundary, the cloud is
 * re-jittered and re-rolled, then turned back toward the centre.
 */
using UnityEngine;

/// <summary>
/// Description: Cloud appear on back Ground.
/// </summary>
public class Cloud : MonoBehaviour
{
    private float _speed;

    public float _XBoundary = 6;

    public Vector2 _StartPositionSeed = Vector2.one * 0.1f;

    /// <summary>
    /// Speed in X axis.
    /// </summary>
    public float _XSpeed = 0.1f;

    private float _direction = 1;

    // Use this for initialization
    void Start()
    {
        initStartPosition();
        initSpeedAndDirection();
    }

    void Update()
    {
        if(Time.deltaTime > 0)
        {
            updatePosition( Time.deltaTime );
        }
    }

    private void initStartPosition()
    {
        Vector3 offset = Vector3.zero;
        // Adds a random offset within ±seed to the current position, so repeated calls build on
        // each other instead of returning to a fixed start.
        offset.x = UnityEngine.Random.Range( -_StartPositionSeed.x, _StartPositionSeed.x );
        offset.y = UnityEngine.Random.Range( -_StartPositionSeed.y, _StartPositionSeed.y );
        this.transform.localPosition += offset;
    }

    private void initSpeedAndDirection()
    {
        // E.g. an _XSpeed of 0.1 gives a speed between 0.08 and 0.12.
        _speed = _XSpeed * (1 + UnityEngine.Random.Range( -0.2f, 0.2f ));
        _direction = (UnityEngine.Random.Range( 0.0f, 1.0f ) < 0.5f ? 1 : -1);
    }

    private void updatePosition( float delta )
    {
        var offset = Vector3.zero;
        offset.x = _speed * _direction * delta;
        this.transform.localPosition += offset;
        if(Mathf.Abs( this.transform.position.x ) > _XBoundary)
        {
            initStartPosition();
            initSpeedAndDirection();

            // Overrides the random direction so the cloud heads back toward local X zero and away
            // from the boundary.
            if(this.transform.localPosition.x > 0)
            {
                _direction = -1;
            }
            else
            {
                _direction = 1;
            }
        }
    }
}
