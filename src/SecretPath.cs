/*
 * Controls a hidden path that starts closed and opens when a trigger asks. ResetPath nudges the
 * open group's x slightly, closes the path and re-arms the triggers. It keeps the first trigger
 * active and makes each other trigger active on a coin flip. Open swaps which of the open and
 * closed groups is shown. SecretPathTrigger reads IsOpen and HasOpenPath to decide whether a step
 * counts, and SecretSpaceTrigger calls OnHeroEnter to fade the cover.
 */
using UnityEngine;

//暗道，方便玩家成长的地方
public class SecretPath : MonoBehaviour {
    /// <summary>
    /// 路障，将暗道封死的地方
    /// </summary>
    public GameObject[] _BlockGroups;
    /// <summary>
    /// 激活以后开启的暗道
    /// </summary>
    public GameObject _OpenGroup;
    /// <summary>
    /// 默认关闭的暗道
    /// </summary>
    public GameObject _CloseGroup;
    /// <summary>
    /// 暗道的触发器
    /// </summary>
    public SecretPathTrigger[] _pathTrigger;

    public SpriteRenderer _PathCover;
    private int _openPaths;

    private bool _open;
    // Use this for initialization
    void Start () {
        ResetPath();
    }

    public void ResetPath()
    {
        // Within this class _openPaths is only ever set to 1, so HasOpenPath is true after a
        // reset.
        _openPaths = 1;
        if (null != _OpenGroup)
        {
            Vector3 pos = _OpenGroup.transform.localPosition;
            // Each reset nudges the group by up to 0.1 either way, and the nudges add up over
            // repeated resets.
            pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
            _OpenGroup.transform.localPosition = pos;
        }

        Open(false);

        for (int i = 0; i < _pathTrigger.Length; i++)
        {
            SecretPathTrigger t = _pathTrigger[i];
            t.ResetCounter();
            if (i == 0)
            {
                t.gameObject.SetActive(true);
            }
            else
            {
                t.gameObject.SetActive(UnityEngine.Random.Range(0f, 1f) > 0.5f);
            }
        }
    }

    public void Open(bool v)
    {
        _open = v;
        if (null != _OpenGroup)
        {
            _OpenGroup.SetActive(v);
        }
        if (null != _CloseGroup)
        {
            _CloseGroup.SetActive(!v);
        }
    }

    /// <summary>
    /// 密道是否开放，如果开放则不受路障删除的影响
    /// </summary>
    /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
    public bool IsOpen { get { return _open; } }

    /// <summary>
    /// 有开放的密道入口可以进入密道
    /// </summary>
    public bool HasOpenPath { get { return _openPaths > 0; } }

    public void OnHeroEnter(bool enter)
    {
        if (null != _PathCover)
        {
            Color cr = _PathCover.color;
            // The cover is half transparent while someone is inside and opaque otherwise.
            cr.a = enter ? 0.5f : 1f;
            _PathCover.color = cr;
        }
    }
}//end of class
