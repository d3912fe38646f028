/*
 * Receives plasma from Obj_Properties, marks itself powered and calls Toggle on the target's
 * Powered_Object. poweredOn is only ever set to true here. Each delivery toggles again, so a
 * second plasma flips the target back.
 */
using UnityEngine;

public class Fusebox : MonoBehaviour
{
    public bool poweredOn;
    public GameObject ObjectToToggle;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void ReceivedPlasma()
    {
        poweredOn = true;
        ToggleObject();
    }

    void ToggleObject()
    {
        // Logs an error instead of toggling when the target is missing or has no Powered_Object.
        if (ObjectToToggle != null)
        {
            Powered_Object power = ObjectToToggle.GetComponent<Powered_Object>();

            if (power != null)
            {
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
}
