using UnityEngine;

/// <summary>
/// 平台的基本类，用于地形的拼接
/// </summary>
public class Platform : MonoBehaviour {
    public Vector2 PositionInGrid;      //平台的单位坐标
    public Vector2 Size;    //平台的实际尺寸，单位是一格的大小

    /// <summary>
    /// 按照一格的大小，摆放到平台的实际位置当中
    /// </summary>
    public void InitPlatform(Vector2 gridSize, Transform row)
    {
        Vector2 pos = new Vector2();
        pos.x = PositionInGrid.x * gridSize.x - Size.x * gridSize.x * 0.5f;
        pos.y = -Size.y * gridSize.y  * 0.5f;

        base.transform.parent = row;
        base.transform.localPosition = pos;
    }
}//end of class
