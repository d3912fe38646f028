using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// levelName must name a scene included in the build settings.
    /// </summary>
    public void LoadLevelButton(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
