/*
 * In Awake, randomizes the patrol settings of a group of patrolling minions once, giving them all
 * the same speed multiplier, arrival delay, ping-pong choice and loop direction so the group moves
 * in step. If no array is assigned, it collects the PatrolBehaviour components of its children.
 */
using UnityEngine;

public class MobGroup : MonoBehaviour
{
    public PatrolBehaviour[] _MinionMoveBehaviours;
    public float _DelayMin;
    public bool _RandomPingpong = true;
    public bool _RandomDirection = true;
    public float _SpeedRateMax = 1.2f;
    public float _SpeedRateMin = 0.8f;
    public float _DelayMax = 1f;

    void Awake()
    {
        if (_MinionMoveBehaviours == null || _MinionMoveBehaviours.Length <= 0)
        {
            _MinionMoveBehaviours = GetComponentsInChildren<PatrolBehaviour>();
        }

        float rate = UnityEngine.Random.Range(0f, 1f);

        if (_MinionMoveBehaviours != null && _MinionMoveBehaviours.Length > 0)
        {
            bool pingPong = false;
            bool revert = false;
            // One roll picks one of three modes: above 0.66 reverses loop paths, above 0.34 up to
            // 0.66 turns on ping-pong, and 0.34 or less leaves both off.
            if (rate > 0.66f)
            {
                revert = true;
            } else if (rate > 0.34f)
            {
                pingPong = true;
            }

            float speedRate = UnityEngine.Random.Range(_SpeedRateMin, _SpeedRateMax);
            float delayOnArrive = UnityEngine.Random.Range(_DelayMin, _DelayMax);

            for (int i = 0; i < _MinionMoveBehaviours.Length; i++)
            {
                if (_RandomPingpong)
                {
                    _MinionMoveBehaviours[i]._Pingpong = pingPong;
                }
                // The configured speed is scaled, not replaced: a speed of 2 with a rate of 1.1
                // becomes 2.2.
                _MinionMoveBehaviours[i]._Speed *= speedRate;
                _MinionMoveBehaviours[i]._DelayOnArrive = delayOnArrive;
                if (_RandomDirection)
                {
                    // Only loop paths get the random direction; other paths keep their
                    // _RevertPath.
                    if (_MinionMoveBehaviours[i]._IsLoopPath)
                    {
                        _MinionMoveBehaviours[i]._RevertPath = revert;
                    }
                }
            }
        }
    }
}
