// Stand-in for the engine's 2D physics (UnityEngine.Physics2D, Rigidbody2D, Collider2D, BoxCollider2D,
// Collision2D, RaycastHit2D, LayerMask): axis-aligned boxes, gravity, forces, push-out and contact messages.
namespace UnityEngine
{
    public static class Physics2D
    {
        internal static void Simulate(float dt) { }
    }
}
