/*
 * Draws one immediate-mode GUI box per active touch, showing finger id, index, screen position and
 * delta time, stacked downward from _Origin; with the default height of 25, each row sits 27
 * pixels below the one before.
 */
using UnityEngine;

public class TouchView : MonoBehaviour {

    public Vector2 _Origin;
    public float _Height = 25f;
    public float _Width = 200f;

    void OnGUI()
    {
        
        Touch[] touches = Input.touches;
        int counter = 0;

        foreach(Touch t in touches)
        {
            GUI.Box(new Rect(_Origin.x, _Origin.y + (_Height+2)*counter, _Width, _Height), 
                string.Format("[{4}] #{0} [{1:0.0},{2:0.0}] [t:{3:F3}] ", counter, t.position.x, t.position.y, t.deltaTime, t.fingerId));
            
            ++counter;
        }
    }

}
