// A plain stand-in for Unity's scene manager: the scenes of the build list, each loaded at the end of a frame.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
    public int buildIndex;
}

public enum LoadSceneMode
{
    Single
}

public static class SceneManager
{
    private static Scene active;
    private static string pending;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName)
    {
        if (Array.IndexOf(PlayerLoop.scenes, sceneName) < 0)
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the build list");
        }
        else
        {
            pending = sceneName;
        }
    }

    internal static void Reset()
    {
        active = new Scene();
        pending = null;
        sceneLoaded = null;
    }

    internal static void LoadPending()
    {
        if (pending != null)
        {
            active = new Scene { name = pending, buildIndex = Array.IndexOf(PlayerLoop.scenes, pending) };
            pending = null;
            PlayerLoop.objects.RemoveAll(o => !o.Ancestry().Any(a => a.kept));
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
