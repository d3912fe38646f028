/*
 * Level exit that shows the open or closed sprite according to power. While powered, it loads the
 * scene named by a ScenePicker on the same object when any collider enters its trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : Powered_Object
{
    private ScenePicker scene;

    public Sprite open;
    public Sprite close;

    void Start()
    {
        // Needs a ScenePicker on this same GameObject; OnTriggerEnter reads its scenePath.
        scene = gameObject.GetComponent<ScenePicker>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void changeAppearance()
    {

    }

    public override void ToggleOn()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = open;
        powerOn = true;
    }

    public override void ToggleOff()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = close;
        powerOn = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // While unpowered, entering the trigger does nothing.
        if (powerOn)
        {
            print("I know da wey to " + scene.scenePath);
            if (scene.scenePath != null)
            {
                SceneManager.LoadScene(scene.scenePath);
            }
            else
            {
                Debug.LogError("Scene not selected in exit object, please select a scenePath");
            }
        }
    }
}
