/*
 * Door blocks the way while powered by keeping its GameObject active, and clears the way when
 * unpowered by deactivating it. Start applies the inspector powerOn value. Each override sets both
 * the activity and the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : Powered_Object
{
    void Start()
    {
        if(powerOn)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public override void ToggleOn()
    {
        Close();
        powerOn = true;
    }

    public override void ToggleOff()
    {
        Open();
        powerOn = false;
    }

    private void Close()
    {
        gameObject.SetActive(true);
    }

    private void Open()
    {
        gameObject.SetActive(false);
    }
}
