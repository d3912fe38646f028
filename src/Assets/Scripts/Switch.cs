/*
 * Pressure switch that toggles a Powered_Object. A solid object touching it toggles the target
 * once and marks the switch pressed. A liquid object touching it, or the end of contact, toggles
 * the target back. The collision callbacks only record contact, and Update turns that into at most
 * one toggle per frame. The button colour alternates red and green with each toggle.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public bool Pressed { get { return pressed; } }

    /// <summary>
    /// True after a solid object has caused a toggle. The first later frame without contact toggles
    /// again and clears it.
    /// </summary>
    private bool pressed;
    private bool pressing;
    private bool collided;

    /// <summary>
    /// Holds the last colliding object that had Obj_Properties. Colliders without it still set
    /// collided but leave this reference as it was.
    /// </summary>
    private GameObject collidingObject;
    public GameObject ObjectToToggle;

    public Material buttonMat;
    
    void Start()
    {
        // The material property gives this renderer its own instance, so colour changes affect
        // only this switch.
        buttonMat = GetComponent<MeshRenderer>().material;
        buttonMat.color = Color.red;
    }
    
    void Update()
    {
        // Trace: a solid box lands, so collided is true, the target toggles and pressed becomes
        // true. While the box stays, nothing more happens. When it leaves, collided is false and
        // pressed is true, so the target toggles back.
        if (collided)
        {
            pressing = true;
        }
        else if (pressed)
        {
            ToggleObject();
            pressed = false;
        }

        if(pressing)
        {
            Obj_Properties obj = collidingObject != null ? collidingObject.GetComponent<Obj_Properties>() : null;
            if(obj != null && obj.GetState() == PhysicsState.SOL && pressed == false)
            {
                ToggleObject();
                pressed = true;
            }
            else if(obj != null && obj.GetState() == PhysicsState.LIQ && pressed == true)
            {
                ToggleObject();
                pressed = false;
            }

            pressing = false;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        Obj_Properties obj = other.gameObject.GetComponent<Obj_Properties>();

        if (obj != null)
        {
            collidingObject = other.gameObject;
        }

        collided = true;
    }

    void OnCollisionExit(Collision other)
    {
        other = null;
        collided = false;
    }

    void ToggleObject()
    {
        if (ObjectToToggle != null)
        {
            Powered_Object power = ObjectToToggle.GetComponent<Powered_Object>();

            if (power != null)
            {
                // Flips red and green on each toggle; any other colour is left as it is.
                if (buttonMat.color == Color.red)
                {
                    buttonMat.color = Color.green;
                }
                else if (buttonMat.color == Color.green)
                {
                    buttonMat.color = Color.red;
                }
                
                power.Toggle();
            }
            else
            {
                Debug.LogError(ObjectToToggle.name + " is not a powered object. Please make sure it is correct object");
            }
        }
        else
        {
            Debug.LogError("Missing object to act on for <" + gameObject.name + ">.");
        }
    }

    private void OnDrawGizmosSelected()
    {
        // In the editor, circles the target green if it has a Powered_Object and yellow if it does
        // not.
        float radius = 2;

        if (ObjectToToggle != null)
        {
            Powered_Object power = ObjectToToggle.GetComponent<Powered_Object>();

            if (power != null)
            {
                Gizmos.color = Color.green;
            }
            else
            {
                Gizmos.color = Color.yellow;
            }
            Gizmos.DrawWireSphere(ObjectToToggle.transform.position, radius);
        }
    }
}
