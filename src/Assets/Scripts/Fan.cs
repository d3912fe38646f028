/*
 * While powered, the fan casts a ray each frame along its local up axis and claims the first hit
 * object that is gas or plasma. Claiming snaps the object onto the fan's axis and records the fan
 * on it. Obj_Properties then moves the object by getDirection every frame and releases the fan
 * once CheckInfluence fails. An object already held by another fan switches only if this fan is
 * closer. Start derives the direction from the z rotation, and the Direction values are those
 * angles in degrees.
 */
using UnityEngine;

public class Fan : Powered_Object
{
    public Sprite offSprite;
    public Sprite onSprite;

    public SpriteRenderer fanSprite;

    /// <summary>
    /// Start overwrites this when the z rotation is exactly 0, 90, 180 or 270; at any other angle
    /// the inspector value stays.
    /// </summary>
    [SerializeField]
    public Direction m_direction = Direction.DOWN;

    /// <summary>
    /// Sets both the ray length and the range CheckInfluence uses to release an object.
    /// </summary>
    [Range(0, 100)]
    public float distance;
    /// <summary>
    /// getDirection scales by this, and Obj_Properties scales again by its airSpeed. For example,
    /// speed 2 with airSpeed 5 gives 10 units per second.
    /// </summary>
    [Range(0, 4)]
    public float speed;
    
    // Start is called before the first frame update
    void Start()
    {
        fanSprite = GetComponentInChildren<SpriteRenderer>();
        
        if(powerOn)
        {
            fanSprite.sprite = onSprite;
        }
        
        gameObject.tag = "Fan";

        ConvertOrientationDegToDir();
    }

    // Update is called once per frame
    void Update()
    {
        if (powerOn)
        {
            RaycastHit hit;

            Vector3 direction = transform.TransformDirection(Vector3.up);

            // Only the first collider along the ray is examined, so an object behind another one
            // is not reached.
            if (Physics.Raycast(transform.position, direction, out hit, distance))
            {
                if (hit.collider != null)
                {
                    Obj_Properties obj = hit.collider.gameObject.GetComponent<Obj_Properties>();

                    if (obj != null)
                    {
                        if (obj.GetState() == PhysicsState.GAS || obj.GetState() == PhysicsState.PLA)
                        {
                            // An unclaimed object is taken. One held by another fan is taken only
                            // if this fan is closer. One already held by this fan is left alone,
                            // so it is not snapped again every frame.
                            if (obj.GetFan() == null)
                            {
                                align(ref obj);
                            }
                            else if (obj.GetFan() != this)
                            {
                                if (CheckCloserFan(ref obj))
                                {
                                    align(ref obj);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public Vector3 getDirection()
    {
        // Returns a unit axis vector times speed, or zero if m_direction matches none of the four
        // cases.
        Vector3 direction = Vector3.zero;

        if (m_direction == Direction.UP) 
        {
            direction += Vector3.up; 
        }

        if (m_direction == Direction.DOWN)
        {
            direction += Vector3.down;
        }

        if (m_direction == Direction.LEFT)
        {
            direction += Vector3.right;
        }

        if (m_direction == Direction.RIGHT)
        {
            direction += Vector3.left;
        }

        return direction * speed;
    }

    public void align(ref Obj_Properties obj_ref)
    {
        // Vertical fans set the object's x to the fan's x, and horizontal fans set its y to the
        // fan's y. Both cases force z to 0.
        if (m_direction == Direction.UP || m_direction == Direction.DOWN)
        {
            obj_ref.gameObject.transform.position = new Vector3(transform.position.x, obj_ref.transform.position.y, 0);
            
        }
        else
        {
            obj_ref.gameObject.transform.position = new Vector3(obj_ref.transform.position.x, transform.position.y, 0);
        }

        obj_ref.SetFan(this);
    }

    public bool CheckCloserFan(ref Obj_Properties t)
    {
        // Compares the object's distance to its current fan with its distance to this fan. The
        // strict comparison means a tie keeps the current fan. For example, 3 against 2 returns
        // true.
        float distanceFromOne = Vector3.Distance(t.GetFan().gameObject.transform.position, t.transform.position);
        float distanceFromTwo = Vector3.Distance(t.gameObject.transform.position, transform.position);

        if(distanceFromTwo < distanceFromOne)
        {
            return true;
        }

        return false;
    }

    public bool CheckInfluence(Obj_Properties t)
    {
        // Obj_Properties calls this on the object's own fan, so the measurement and the range
        // refer to the same fan. The object must have a fan. A distance exactly equal to the range
        // still counts as inside.
        float distanceFromFan = Vector3.Distance(t.GetFan().gameObject.transform.position, t.transform.position);

        if (distanceFromFan > distance)
        {
            return false;
        }

        return true;
    }
    
    public override void ToggleOn()
    {
        powerOn = true;
        fanSprite.sprite = onSprite;
        print("Toggling " + gameObject.name + " on");
    }

    public override void ToggleOff()
    {
        powerOn = false;
        fanSprite.sprite = offSprite;
        print("Toggling " + gameObject.name + " off");
    }

    private void ConvertOrientationDegToDir()
    {

        // Uses exact float equality, so a rotation of 89.9 matches no case and leaves m_direction
        // unchanged.
        float rot = transform.rotation.eulerAngles.z;

        if (rot == 0)
        {
            m_direction = Direction.UP;
            return;
        }

        if (rot == 180)
        {
            m_direction = Direction.DOWN;
            return;
        }

        if (rot == 90)
        {
            m_direction = Direction.RIGHT;
            return;
        }

        if (rot == 270)
        {
            m_direction = Direction.LEFT;
            return;
        }
    }

    private void ConvertOrientationDirToDeg()
    {
        transform.rotation = new Quaternion(0, 0, 0, 1);
        // Resets the rotation, then turns by the enum's degree value around Vector3.back.
        transform.RotateAround(transform.position, Vector3.back, (int)m_direction);
    }

    /// <summary>
    /// Runs in the editor when the fan is selected. It recomputes the direction so the line follows
    /// rotation edits. Dividing by speed leaves a unit vector, so the line's length equals
    /// distance, and the speed check avoids dividing by zero.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        ConvertOrientationDegToDir();
        Gizmos.color = Color.blue;
        if (speed > 0)
        {
            Gizmos.DrawLine(transform.position, (transform.position + getDirection() / speed * distance));
        }
    }
}

/// <summary>
/// Each value is a z rotation in degrees, used directly by ConvertOrientationDirToDeg.
/// </summary>
public enum Direction
{
    UP = 0,
    RIGHT = 90,
    DOWN = 180,
    LEFT = 270
}
