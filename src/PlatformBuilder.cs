/*
 * Lays out a screen of terrain as rows of Platform children on a grid. Build creates or reuses row
 * transforms, sets each row at its grid height from _Origin, and parents each platform under the
 * row named by its 1-based PositionInGrid.y. ShowRows then reuses the row objects as a ring while
 * scrolling: it moves them and the whole builder so that a window of rows starts at startRow.
 */
using UnityEngine;

public class PlatformBuilder : MonoBehaviour {
    public Vector2 _Origin;
    public Vector2 _GridSize;

    public Transform[] _Rows;

    /// <summary>
    /// 最大有10行，一屏的尺寸
    /// </summary>
    public int _TotalRows = 10;

    public Vector3[] _MinionPositions;
    public Vector3[] _LaserPositions;

    public int _StartRow = -1;

    public static PlatformBuilder ActivePlatform { get { return SingletonMonoBehaviour<PlatformBuilder>.Instance; } }

    /// <summary>
    /// 检查所有下属节点是否符合网格
    /// </summary>
    public void Build()
    {
        // Rows must exist and be positioned before any platform is parented to them.
        initRows();
        Platform[] list = base.GetComponentsInChildren<Platform>();
                
        foreach (Platform p in list)
        {
            // Rows are 1-based: y = 1 goes to _Rows[0]. Platforms with y above _TotalRows are
            // skipped and left in place.
            if (p.PositionInGrid.y <= _TotalRows)
                p.InitPlatform(_GridSize, _Rows[(int)(p.PositionInGrid.y - 1f)]);
        }
    }

    private void initRows()
    {
        // New row objects are created only when none were assigned. Assigned rows are reused, and
        // the loop below still repositions the first _TotalRows of them.
        if (null == _Rows || _Rows.Length <= 0)
        {
            _Rows = new Transform[_TotalRows];
            for (int i = 0; i < _TotalRows; i++)
            {
                GameObject go = new GameObject(string.Format("Row{0}", i + 1));
                _Rows[i] = go.transform;
                go.transform.parent = transform;
            }
        }

        for (int i = 0; i < _TotalRows; i++)
        {
            _Rows[i].transform.localPosition = getGridPosition(0, i + 1);
        }
    }

    private Vector2 getGridPosition(float x, float y)
    {
        return new Vector2(_Origin.x + _GridSize.x * x, _Origin.y + _GridSize.y * y);
    }

    /// <summary>
    /// Treats _Rows as a ring: window row i goes to slot (startRow + i) mod the row count and to
    /// grid row startRow + i + 1. With 10 rows and startRow 12, slot 2 goes to grid row 13 and slot
    /// 1 to grid row 22. The first rows entries stay active and the rest are hidden.
    /// </summary>
    public void ShowRows(int startRow, int rows = 10)
    {
        int idx = 0;
        for (int i = 0; i < _Rows.Length; i++)
        {
            idx = startRow + i;
            idx %= _Rows.Length;
            _Rows[idx].localPosition = getGridPosition(0, startRow + i + 1);
            if (i < rows)
            {
                _Rows[idx].gameObject.SetActive(true);
            }
            else
            {
                _Rows[idx].gameObject.SetActive(false);
            }
        }

        Vector3 pos = transform.position;
        // Shifting the builder down by startRow rows cancels the rows' raised local heights, so
        // the window appears at the same height for any startRow.
        pos.y = -(_GridSize.y * startRow);
        transform.position = pos;
    }
}//end of class
