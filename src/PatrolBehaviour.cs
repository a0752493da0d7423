/*
 * Builds an endlessly looping DOTween sequence that walks the object along its waypoints and flips
 * its sprite to face the direction of each leg; the target position argument is ignored.
 * buildRoute turns the waypoints into a list of local positions that starts at the current
 * position and can be mirrored for ping-pong or reversed. createMoveAction then chains a wait and
 * a constant-speed move for each leg, adds a scale flip wherever the horizontal direction changes,
 * returns to the start and restores the starting facing. The sequence is built from the fields
 * only when MoveToTargetPosition runs, so changes must be made before that call.
 */
using UnityEngine;
using DG.Tweening;

public class PatrolBehaviour : MinionMoveBehaviour
{
	public Vector3[] _WayPoints;
	public bool _UseRelativePosition = true;
	public bool _Pingpong;
	public bool _IsLoopPath = true;
	public bool _RevertPath;

	public float _DelayOnArrive = 0.5f;

	public float _Speed = 1f;


	private Sequence _moveAction;


	public override void MoveToTargetPosition (Vector3 targetPosition)
	{
		if (_Pingpong)
		{
			// Ping-pong already walks back along the path, so reversal is switched off.
			_RevertPath = false;
		}

		// Starts from localPosition and later moves with DOLocalMove, so all route points are in
		// the parent's space.
		_moveAction = createMoveAction (transform.localPosition, _WayPoints, _Speed, _UseRelativePosition, _Pingpong,
			_DelayOnArrive, _RevertPath);

		if (_moveAction != null)
		{
			_moveAction.Play ();
		}
	}

	protected Sequence createMoveAction (Vector3 startPosition, Vector3[] wayPoints, float speed,
	                                     bool relativePosition, bool pingpong, float delay, bool revertPath)
	{
		if (wayPoints == null || wayPoints.Length <= 0)
		{
			return null;
		}

		//build route
		Vector3[] points = buildRoute (startPosition, wayPoints, relativePosition, pingpong, revertPath);

		Sequence sq = DOTween.Sequence ();
		Vector3 currentPos = points [0];
		Vector3 nextPos = currentPos;

		// Starting facing: an object at or right of the parent's origin faces left (scale x of
		// -1), and one left of it faces right.
		int faceDirection = startPosition.x >= 0 ? -1 : 1;
		Vector3 newScale = transform.localScale;
		newScale.x = (faceDirection >= 0) ? 1 : -1;
		transform.localScale = newScale;

		for (int i = 1; i < points.Length; i++)
		{
			nextPos = points [i];
			int nextFaceDirection = calculateFaceDirectionOnNextPos (currentPos, points, i);

			Debug.LogFormat ("({0:F2},{1:F2}) -> ({2:F2},{3:F2}) [{5}->{4}]", currentPos.x, currentPos.y, nextPos.x,
				nextPos.y, nextFaceDirection, faceDirection);

			// A direction of 0 means no point on the route differs in x, so the facing is kept.
			if (nextFaceDirection != 0 && nextFaceDirection != faceDirection)
			{
				// The flip runs when the sequence reaches this point, before the wait and the
				// move, and negates whatever scale x is current.
				sq.AppendCallback (() =>
				{
					Vector3 myScale = transform.localScale;
					myScale.x *= -1;
					transform.localScale = myScale;
				});
				faceDirection = nextFaceDirection;
			}

			// Every leg waits for the delay before it moves.
			sq.AppendInterval (delay);
			sq.Append (createMoveToAction (currentPos, nextPos, speed));

			currentPos = nextPos;
		}

		// Closing leg back to points[0]; index 0 starts the direction search at the start of the
		// route.
		int nf = calculateFaceDirectionOnNextPos (currentPos, points, 0);
		Debug.LogFormat ("({0:F2},{1:F2}) -> ({2:F2},{3:F2}) [{5}->{4}]", currentPos.x, currentPos.y, points [0].x,
			points [0].y, nf, faceDirection);
		if (nf != 0 && nf != faceDirection)
		{
			sq.AppendCallback (() =>
			{
				Vector3 myScale = transform.localScale;
				myScale.x *= -1;
				transform.localScale = myScale;
			});
			faceDirection = nf;
		}
		sq.AppendInterval (delay);
		sq.Append (createMoveToAction (currentPos, points [0], speed));

		// At the end of each pass the facing is reset by the same rule as the starting facing, so
		// the flips of the next pass start from a known state.
		sq.AppendCallback (() =>
		{
			int toFaceDir = startPosition.x >= 0 ? -1 : 1;
			Vector3 newLocalScale = transform.localScale;
			if (toFaceDir >= 0)
			{
				newLocalScale.x = 1;
			} else
			{
				newLocalScale.x = -1;
			}
			transform.localScale = newLocalScale;
		});

		// A loop count of -1 repeats the sequence indefinitely.
		sq.SetLoops (-1);

		return sq;
	}

	protected Tween createMoveToAction (Vector3 fromPos, Vector3 toPos, float speed)
	{
		float distance = Vector3.Distance (fromPos, toPos);

		// Duration is distance divided by speed, so a 3-unit leg at speed 1.5 takes 2 seconds;
		// fromPos is used only to measure that distance.
		return transform.DOLocalMove (toPos, distance / speed);
	}

	/// <summary>
	/// Builds the route.
	/// </summary>
	/// <returns>The route.</returns>
	/// <param name="startPosition">Start position.</param>
	/// <param name="wayPoints">Way points.</param>
	/// <param name="relativePos">If set to <c>true</c> relative position.</param>
	/// <param name="pingpong">If set to <c>true</c> circle pingpong.</param>
	/// <param name="revert">If set to <c>true</c> revert.</param>
	private Vector3[] buildRoute (Vector3 startPosition, Vector3[] wayPoints, bool relativePos,
	                              bool pingpong, bool revert)
	{
		Vector3 startPos = startPosition;
		// With relative positions each waypoint is an offset from the previous point, and the
		// array itself is overwritten with absolute positions: starting at (0,0), offsets (2,0)
		// and (0,1) become (2,0) and (2,1).
		if (relativePos)
		{
			for (int i = 0; i < wayPoints.Length; i++)
			{
				startPos += wayPoints [i];
				wayPoints [i] = startPos;
			}
		}
		
		// Ping-pong doubles the waypoint count; otherwise one slot is added for the start unless
		// the last waypoint already equals the start.
		int len = wayPoints.Length;
		if (pingpong)
		{
			len *= 2;
		} else
		{
			if (startPosition != wayPoints [wayPoints.Length - 1])
			{//或是路线终点
				len += 1;
			} else
			{
				
			}
		}
		
		Vector3[] points = new Vector3[len];
		
		//start point
		points [0] = startPosition;
		
		int wpIndex = 0;
		for (int i = 1; i < len; i++)
		{
			wpIndex = i - 1;
			if (wpIndex < wayPoints.Length)
			{//normal
				if (!revert)
				{
					points [i] = wayPoints [wpIndex];
				} else
				{
					// Reversed, three waypoints give w2, w1, w0; when the start already equals w2,
					// reading begins at w1 so the start is not repeated.
					if (startPosition != wayPoints [wayPoints.Length - 1])
					{
						points [i] = wayPoints [(wayPoints.Length - 1) - wpIndex];
					} else
					{
						points [i] = wayPoints [(wayPoints.Length - 2) - wpIndex];
					}
				}
			} else
			{//pingpong to start
				// With three waypoints in ping-pong the route is start, w0, w1, w2, w1, w0, and
				// the closing leg in createMoveAction returns to the start.
				points [i] = wayPoints [(wayPoints.Length - 1) * 2 - wpIndex];
			}
		}
		
		return points;
	}

	/// <summary>
	/// 计算转向方向
	/// </summary>
	/// <returns>The face direction on next point.</returns>
	/// <param name="currentPos">Current position.</param>
	/// <param name="route">Route.</param>
	/// <param name="nextIdx">Next index.</param>
	private int calculateFaceDirectionOnNextPos (Vector3 currentPos, Vector3[] route, int nextIdx)
	{
		// > 0右， < 0左
		int fd = 0;
		// Scans forward from nextIdx, wrapping around, for the first point whose x differs from
		// currentPos.x: from x=2, with the next points at x=2 and then x=5, the result is 1.
		Vector3 nextPos = currentPos;
		for (int i = 0; i < route.Length; i++)
		{
			nextPos = route [(nextIdx + i) % route.Length];

			if (nextPos.x != currentPos.x)
			{
				if (nextPos.x > currentPos.x)
				{
					fd = 1;
				} else
				{
					fd = -1;
				}
				break;
			}
		}

		return fd;
	}
}
