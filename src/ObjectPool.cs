/*
 * Takes back pooled behaviours: each released one is told so, reset to its defaults and its object
 * deactivated.
 */
public static class ObjectPool
{
    public static void ReleaseObject(IPoolableBehaviour obj)
    {
        obj.OnReleaseToPool();
        obj.ResetToDefault();
        obj.GetGameObject().SetActive(false);
    }
}
