// A plain stand-in for the Unity engine's physics: boxes that touch and rays that hit them.
// Nothing integrates velocity or gravity and nothing pushes bodies apart.
namespace UnityEngine;

public class Rigidbody : Component
{
    public bool useGravity = true;
    public Vector3 velocity;
    public float mass = 1;

    public void AddForce(Vector3 force)
    {
        velocity += force * Time.fixedDeltaTime / mass;
    }
}

public abstract class Collider : Component
{
    public bool isTrigger;

    internal abstract Vector3 min { get; }

    internal abstract Vector3 max { get; }

    internal bool Overlaps(Collider other)
    {
        Vector3 lo = min, hi = max, otherLo = other.min, otherHi = other.max;
        return lo.x < otherHi.x && otherLo.x < hi.x && lo.y < otherHi.y && otherLo.y < hi.y && lo.z < otherHi.z && otherLo.z < hi.z;
    }

    // How far along the ray it enters the box, or a negative number where it misses or starts inside.
    internal float Enter(Vector3 origin, Vector3 direction)
    {
        Vector3 lo = min, hi = max;
        float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
            if (direction[i] == 0)
            {
                if (origin[i] < lo[i] || origin[i] > hi[i])
                {
                    return -1;
                }
            }
            else
            {
                float near = (lo[i] - origin[i]) / direction[i], far = (hi[i] - origin[i]) / direction[i];
                enter = Math.Max(enter, Math.Min(near, far));
                exit = Math.Min(exit, Math.Max(near, far));
            }
        }
        return enter <= exit ? enter : -1;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);

    internal override Vector3 min => transform.position + center - size / 2;

    internal override Vector3 max => transform.position + center + size / 2;
}

public class Collision
{
    public GameObject gameObject;
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        direction = direction / Vector3.Distance(direction, Vector3.zero);
        foreach (Collider collider in PlayerLoop.Colliders())
        {
            float enter = collider.Enter(origin, direction);
            if (enter >= 0 && enter <= maxDistance)
            {
                maxDistance = enter;
                hitInfo.collider = collider;
            }
        }
        return hitInfo.collider != null;
    }
}
