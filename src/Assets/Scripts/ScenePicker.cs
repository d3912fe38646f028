/*
 * Holds a scene name or path that Exit passes to SceneManager.LoadScene.
 */
using UnityEngine;

public class ScenePicker : MonoBehaviour
{
    [SerializeField]
    public string scenePath;
}
