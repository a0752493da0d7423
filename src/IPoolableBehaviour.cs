/*
 * A behaviour that an ObjectPool can take back.
 */
using UnityEngine;

public interface IPoolableBehaviour
{
    void OnReleaseToPool();
    void ResetToDefault();
    GameObject GetGameObject();
}
