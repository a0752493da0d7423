/*
 * One skill of the boss: the skill prefab, the boss's move rate while casting, and how many times
 * it is cast at what interval.
 */
using System;
using UnityEngine;

[Serializable]
public class BossSkillConfig
{
    public GameObject SkillPrefab;
    public float MoveRate = 1;
    public int CastCount = 1;
    public float Interval = 1;
}
