/*
 * Places a decoration at a random local position within set bounds on each chosen axis, then hides
 * it if its world height lands below a ground line.
 */
using UnityEngine;
using System.Collections;

public class SceneDecoration : MonoBehaviour {
    [Header("随机坐标")]
    public bool _RandomX;
    public bool _RandomY;
    public Vector2 _RandomPositionMin;
    public Vector2 _RandomPositionMax;

    [Header("低于地面就隐藏")]
    public bool _HideInUnderground;
    public float _UndergroundY = -1.37f;
    // Use this for initialization
    IEnumerator Start()
    {
        // Waits for the end of the first frame, so positions set by other Start methods are in
        // place before this code moves and tests the object.
        yield return new WaitForEndOfFrame();
        randomPosition();
        hideInUnderground();
    }

    private void randomPosition()
    {
        Vector3 pos = transform.localPosition;
        if (_RandomX)
        {
            pos.x = Random.Range(_RandomPositionMin.x, _RandomPositionMax.x);
        }

        if (_RandomY)
        {
            pos.y = Random.Range(_RandomPositionMin.y, _RandomPositionMax.y);
        }

        transform.localPosition = pos;
    }

    private void hideInUnderground()
    {
        if (_HideInUnderground)
        {
            // The test uses world y after the random move, so the same local range can hide or
            // keep the object depending on its parent's height.
            if (transform.position.y < _UndergroundY)
            {
                gameObject.SetActive(false);
            }
        }
    }
}//end of class
