/*
 * Keeps the camera's height following a focus transform, which defaults to the active hero, and
 * shakes it on request. Start records where the target begins. It then pulls the camera back along
 * Z so that screens wider or narrower than the designed size show the same framing. Each Update
 * tweens the camera's Y toward a damped offset from that starting position.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Description: 控制摄影机的行为。
/// </summary>
public class CameraControl : MonoBehaviour
{
    [SerializeField]
    private Transform _focusTarget;

    [SerializeField]
    private Vector2 _designedScreenSize = new Vector2(1136, 640);

    [SerializeField]
    private float _designedZ = -10;

    private Vector3 _targetOriginPosition;

    [SerializeField]
    private float _minOffset = 4;

    [SerializeField]
    private float _shakeStrength = 1;

    // Use this for initialization
    void Start()
    {
        if(_focusTarget == null)
        {
            //Camera will focus the hero;
            _focusTarget = HeroActor.ActiveHero.transform;
        }
        // Recorded once, so every later offset is measured from where the target stood at Start.
        _targetOriginPosition = _focusTarget.position;
        adjustToScreen();
    }

    void Update()
    {
        if(_focusTarget != null)
        {
            followTargetHeight(_focusTarget);
        }
    }
    
    private void adjustToScreen()
    {
        var currentCamera = GetComponent<Camera>();
        float designed_aspect = _designedScreenSize.x / _designedScreenSize.y;
        // Ratio of the designed aspect to the real one; e.g. a 1136x640 design (about 1.775) on a
        // 4:3 screen (1.333) gives about 1.33, so a Z of -10 becomes about -13.3 and the camera
        // sits farther back on narrower screens.
        float adjustScale = designed_aspect / ( currentCamera.aspect );

        float newZ = _designedZ * adjustScale;
        var newTransformPos = transform.localPosition;
        newTransformPos.z = newZ;
        transform.localPosition = newTransformPos;

    }

    public void ShakeCamera( float strength )
    {
        // Each call starts a new 0.1 s shake along Y, scaled by both the inspector strength and
        // the argument.
        transform.DOShakePosition( 0.1f, Vector3.up * _shakeStrength * strength );
    }

    private void focusOnTarget( Transform target )
    {
        var diff = target.position - _targetOriginPosition;

        if(diff.y < 0)
        {
            diff.y *= 0.1f;
        }
        else
        {
            diff.y *= 0.85f;
        }
        diff.y += -0.7f;

        var lookAtPos = _targetOriginPosition + diff;
        lookAtPos.x = 0;
        lookAtPos.z = target.position.z;

        transform.DOLookAt( lookAtPos, 0.1f );
    }

    private void followTargetHeight( Transform target )
    {
        var diff = target.position - _targetOriginPosition;

        if(diff.y < 0)
        {
            diff.y *= 0.1f;
        }
        else
        {
            diff.y *= 0.85f;
        }
        diff.y += -0.7f;

        // Falls below the start are followed at 10% and rises at 85%, then the result is lowered
        // by 0.7; e.g. a target 2 units above its start gives 2*0.85-0.7 = 1.0, which is used as
        // an absolute world Y for the camera.
        transform.DOMoveY( diff.y , 0.1f );
    }

}
