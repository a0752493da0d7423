using UnityEngine;
using System.Collections;

/// <summary>
/// 自动按照位置设置渲染顺序
/// </summary>
public class SceneAutoOrder : MonoBehaviour {
    public int _BaseOrder = -100;
    public float _OrderScale = 10;
    // Use this for initialization
    IEnumerator Start()
    {
        //等Start全部执行以后
        yield return new WaitForEndOfFrame();

        SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
        if (null != sr)
        {
            sr.sortingOrder = _BaseOrder - (int)(transform.position.y * _OrderScale);
        }
    }
}//end of class
