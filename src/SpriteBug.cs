/*
 * Spawns a chosen number of copies of one of the listed prefabs in a row, each destroyed one
 * second after it appears; TestSpriteA uses the first prefab, TestSpriteB the second.
 */
using UnityEngine;

public class SpriteBug : MonoBehaviour
{
    public GameObject[] _Prefabs;

    public void TestSpriteA(int c)
    {
        TestSprites(0, c);
    }

    public void TestSpriteB(int c)
    {
        TestSprites(1, c);
    }

    public void TestSprites(int index, int count)
    {
        if (index >= 0 && index < _Prefabs.Length)
        {
            CreateSprites(_Prefabs[index], count);
        }
    }

    public void CreateSprites(GameObject prefab, int count)
    {
        for (int i = 0; i < count; ++i)
        {
            var obj = GameObject.Instantiate(prefab);
            // Copy i sits at x = i, y = 1, so a count of 3 fills x = 0, 1 and 2.
            obj.transform.position = new Vector3(i, 1f);
            GameObject.Destroy(obj, 1f);
        }
    }
}
