/*
 * Base class for powered things. Toggle calls ToggleOff or ToggleOn according to powerOn.
 * Subclasses override those two to add effects, and every override shown also sets powerOn itself.
 */
using UnityEngine;

public class Powered_Object : MonoBehaviour
{
    public bool powerOn;

    public void Toggle()
    {
        if(powerOn)
        {
            ToggleOff();
        }
        else
        {
            ToggleOn();
            
        }
    }

    public virtual void ToggleOn()
    {
        powerOn = true;
    }

    public virtual void ToggleOff()
    {
        powerOn = false;
    }

    private void OnDrawGizmosSelected()
    {
        
    }
}
