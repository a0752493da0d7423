/*
 * Turns touches on mobile, or keys elsewhere, into a table of command values for each physics
 * step, which other code reads with GetCommand. Each FixedUpdate first zeroes move and jump. It
 * then sets move from keys or touches and derives jump and dash from a jump counter. Last, it
 * swaps the button sprites to match. Jump stays at 1 each step until a reader calls
 * ConsumeJumpCmd, and it rearms once no jump input is seen. On desktop, the on-screen areas are
 * hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Description: 游戏操作面板
/// Play Commands:
/// - jump;
/// - move;
/// - dash;
/// </summary>
public class GamePad : MonoBehaviour
{
    public enum COMMAND_TYPE
    {
        MOVE,
        JUMP,
        DASH
    }

    public RectTransform _MoveButtonArea;

	public RectTransform _JumpButtonArea;

    public Image _LeftButton;
    public Sprite _LeftButtonNormalState;
    public Sprite _LeftButtonPressedState;

    public Image _RightButton;
    public Sprite _RightButtonNormalState;
    public Sprite _RightButtonPressedState;

    public Image _JumpButton;
    public Sprite _JumpButtonNormalState;
    public Sprite _JumpButtonPressedState;

    private float _jumpPressTime;
    private int _jumpCounter;
    /// <summary>
    /// Set by ConsumeJumpCmd and cleared when a step sees no jump input, so one held press yields
    /// one jump.
    /// </summary>
    private bool _jumpCmdFired;

    [UnityEngine.TooltipAttribute("冲刺最少的持续按下时间")]
    public float _DashMinTime = 0.1f;

    /// <summary>
    /// Built once in Awake from each area's size, centred on its position, and tested against touch
    /// screen positions; later moves or resizes of the areas are not picked up.
    /// </summary>
    private Rect _moveButtonBounds;
    private Rect _jumpButtonBounds;

    public static GamePad Instance { get { return SingletonMonoBehaviour<GamePad>.Instance; } }

    /// <summary>
    /// DASH gets its entry on the first FixedUpdate, when updateJumpCommand writes it;
    /// GetCommand(DASH) throws KeyNotFoundException before then.
    /// </summary>
    private Dictionary<COMMAND_TYPE, float> _commands = new Dictionary<COMMAND_TYPE, float>();

    // Use this for initialization
    void Awake()
    {
        _moveButtonBounds = _MoveButtonArea.rect;
        _moveButtonBounds.center = _MoveButtonArea.position;

        _jumpButtonBounds = _JumpButtonArea.rect;
        _jumpButtonBounds.center = _JumpButtonArea.position;

        _jumpPressTime = 0;
        _jumpCounter = 0;
        _jumpCmdFired = false;

        initCommand( COMMAND_TYPE.JUMP, 0 );
        initCommand( COMMAND_TYPE.MOVE, 0 );

        if(!Application.isMobilePlatform)
        {
			_MoveButtonArea.gameObject.SetActive(false);
			_JumpButtonArea.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // Zeroing first means a command holds only while its input is seen in this step; DASH is
        // reset by updateJumpCommand instead.
        resetCommands();

        if(!Application.isMobilePlatform)
        {
            bool leftDown = Input.GetKey( KeyCode.A ) || Input.GetKey( KeyCode.LeftArrow );
            bool rightDown = Input.GetKey( KeyCode.D ) || Input.GetKey( KeyCode.RightArrow );

            // Left wins when both directions are held.
            if(leftDown)
            {
                this.SetCommand( COMMAND_TYPE.MOVE, -1 );
            }
            else if(rightDown)
            {
                this.SetCommand( COMMAND_TYPE.MOVE, 1 );
            }
            else
            {
                this.SetCommand( COMMAND_TYPE.MOVE,  0 );
            }
        }

        updateCommands();
        updateButtons();
    }

    private void initCommand( COMMAND_TYPE cmd, float defaultValue = 0 )
    {
        if(!_commands.ContainsKey( cmd ))
        {
            _commands.Add( cmd, defaultValue );
        }
    }

    public void SetCommand( COMMAND_TYPE cmd, float v )
    {
        _commands [cmd] = v;
    }

    public float GetCommand( COMMAND_TYPE cmd )
    {
        return _commands [cmd];
    }

    private void resetCommands()
     {
        SetCommand( COMMAND_TYPE.MOVE, 0 );
        SetCommand( COMMAND_TYPE.JUMP, 0 );
    }

    private void updateCommands()
    {
        if(!Application.isMobilePlatform)
        {
            if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.UpArrow))
            {
                _jumpCounter = _jumpCounter + 1;
            }
        }
        else
        {
            foreach(var touch in Input.touches)
            {
                // With several touches, the last one inside the move area sets the direction.
                testCommand( touch.position );
            }
        }

        updateJumpCommand();

		// jump counter should be reset no matter what
		_jumpCounter = 0;

	}

    private void testCommand( Vector2 position )
    {
        if(_moveButtonBounds.Contains( position ))
        {
            //left
            if(position.x < _moveButtonBounds.center.x)
            {
                SetCommand( COMMAND_TYPE.MOVE, -1 );
            }
            else
            {
                SetCommand( COMMAND_TYPE.MOVE, 1 );
            }

        }
        else if(_jumpButtonBounds.Contains( position ))
        {
            // A touch on the jump area only sets the counter to 1, so several fingers there still
            // count as one press.
            if(_jumpCounter <= 0)
            {
                _jumpCounter = 1;
            }
        }
    }

    private void updateJumpCommand()
    {
        if(_jumpCounter <= 0)
        {
            SetCommand( COMMAND_TYPE.JUMP, 0 );
            SetCommand( COMMAND_TYPE.DASH, 0 );

            _jumpPressTime = 0;
            _jumpCmdFired = false;
        }
        else
        {
            _jumpPressTime += Time.fixedDeltaTime;

            //Send jump command in first time.
            if(!_jumpCmdFired)
            {
                // Repeated every step the jump input is held, until ConsumeJumpCmd sets the flag.
                SetCommand( COMMAND_TYPE.JUMP, 1 );
            }

            // Once the accumulated press value passes _DashMinTime, DASH carries that value rather
            // than 1.
            if(_jumpPressTime > _DashMinTime)
            {
                SetCommand( COMMAND_TYPE.DASH, _jumpPressTime );
            }
        }
    }

    public void ConsumeJumpCmd()
    {
        _jumpCmdFired = true;
    }

    private void updateButtons()
    {
        float moveCmd = GetCommand( COMMAND_TYPE.MOVE );

        // Positive move lights the right button, negative lights the left, and zero lights
        // neither.
        if(moveCmd > 0)
        {
            _LeftButton.sprite = _LeftButtonNormalState;
            _RightButton.sprite = _RightButtonPressedState;
        }
        else if(moveCmd < 0)
        {
            _LeftButton.sprite = _LeftButtonPressedState;
            _RightButton.sprite = _RightButtonNormalState;
        }
        else
        {
            _LeftButton.sprite = _LeftButtonNormalState;
            _RightButton.sprite = _RightButtonNormalState;
        }

        //jump button
        if(GetCommand( COMMAND_TYPE.JUMP ) > 0)
        {
            _JumpButton.sprite = _JumpButtonPressedState;
        }
        else
        {
            _JumpButton.sprite = _JumpButtonNormalState;
        }
    }

}
