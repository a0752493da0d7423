/*
 * Counts hero entries into one path entrance and opens its SecretPath once the count reaches a
 * threshold that is redrawn at each reset.
 */
using UnityEngine;

/// <summary>
/// 暗道的入口，要让暗道开启需要踩一定次数
/// </summary>
public class SecretPathTrigger : MonoBehaviour
{
    public SecretPath _SecretPath;
    private int _counter;
    private int _openCondition;

    public int _MinOpenCount = 5;

    public virtual void OnTriggerEnter2D(UnityEngine.Collider2D another)
    {
        // Entries are ignored once the path is open or while it has no open entrance.
        if (_SecretPath.IsOpen || !_SecretPath.HasOpenPath) return;

        Actor actor = another.GetComponent<Actor>();
        if (null != actor && actor.Type == ActorType.HERO)
        {
            _counter++;
        }

        if (_counter >= _openCondition)
        {
            _SecretPath.Open(true);
        }
    }

    public void ResetCounter()
    {
        _counter = 0;
        // Integer Random.Range excludes the upper bound, so the threshold is _MinOpenCount + 1 or
        // + 2; with 5 it is 6 or 7.
        _openCondition = _MinOpenCount + UnityEngine.Random.Range(1, 3);
    }
} //end of class
