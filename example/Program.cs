// The Unity player's part: the build list, the scenes built in code (blank sprites for art) and one typed line a frame.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Start()
    {
        PlayerLoop.Reset("MainMenu", "Tutorial", "Level1");
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("MainMenu");
        Play("");
        Play("");
    }

    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] keys = new string[0];
        Vector3? click = null;
        switch (words.FirstOrDefault())
        {
            case "click":
                click = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "button":
                MonoBehaviour target = PlayerLoop.Behaviours().First(b => b.GetType().GetMethod(words[1]) != null);
                target.GetType().GetMethod(words[1]).Invoke(target, words.Skip(2).ToArray());
                break;
            case "select":
                PlayerLoop.objects.First(o => o.name == words[1]).SendMessage("OnDrawGizmosSelected");
                break;
            case "show":
                Show();
                break;
            default:
                keys = words;
                break;
        }
        PlayerLoop.Frame(keys, click);
    }

    private static void Show()
    {
        foreach (GameObject obj in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine($"{obj.name} {obj.transform.position} tag {obj.tag} layer {obj.layer}");
            foreach (Component component in obj.GetComponents<Component>())
            {
                IEnumerable<string> fields = component.GetType().GetFields().Select(f => f.Name + " " + Value(f.GetValue(component)));
                Console.WriteLine($"    {component.GetType().Name}: {string.Join(", ", fields)}");
            }
        }
    }

    private static string Value(object value) => value switch
    {
        null => "None",
        Material material => material.color.ToString(),
        UnityEngine.Object obj => obj.name,
        IEnumerable list and not string => "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]",
        _ => value.ToString()
    };

    private static void Build(string scene)
    {
        GameObject view = Make("Main Camera", 0, 0);
        view.tag = "MainCamera";
        view.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        if (scene == "MainMenu")
        {
            GameObject ui = Make("UI", 0, 0);
            ui.tag = "UIManager";
            UI_Manager manager = ui.AddComponent<UI_Manager>();
            manager.currentPlayerState = Make("StateImage", 0, 0, ui);
            manager.currentPlayerState.AddComponent<Image>();
            manager.currentStateText = Make("StateText", 0, 0, ui);
            manager.currentStateText.AddComponent<Text>();
            manager.currentLevelText = Make("LevelText", 0, 0, ui);
            manager.currentLevelText.AddComponent<Text>();
            manager.stateImages = new List<Sprite> { Art("Solid"), Art("Liquid"), Art("Gas"), Art("Plasma") };
            GameObject menu = Make("Menu", 0, 0);
            menu.AddComponent<MainMenu>();
            menu.AddComponent<LevelSelect>();
            return;
        }

        GameObject ground = Make("Ground", 0, -0.5f);
        ground.layer = 9;
        Box(ground, 40, 1, false);

        GameObject player = Make("Player", 0, 1);
        player.AddComponent<Char_Movement>();
        player.AddComponent<Rigidbody>();
        Box(player, 1, 2.2f, true);
        Make("Sprite", 0, 1, player).AddComponent<SpriteRenderer>().sprite = Art("Player");

        GameObject door = Make("Door", -9, 1.5f);
        door.AddComponent<Door>().powerOn = true;
        GameObject button = Make("Switch", -6, 0.25f);
        button.AddComponent<MeshRenderer>();
        Box(button, 2, 0.5f, false);
        button.AddComponent<Switch>().ObjectToToggle = door;
        Crate("Box", -6, 0.95f);

        GameObject exitObj = Make("Exit", 12, 1);
        Exit exit = exitObj.AddComponent<Exit>();
        exit.open = Art("ExitOpen");
        exit.close = Art("ExitClosed");
        exitObj.AddComponent<SpriteRenderer>().sprite = exit.close;
        exitObj.AddComponent<ScenePicker>().scenePath = scene == "Tutorial" ? "Level1" : "Tutorial";
        Box(exitObj, 1, 2, true);

        GameObject fusebox = Make("Fusebox", 0, 7);
        fusebox.tag = "Fusebox";
        fusebox.AddComponent<Fusebox>().ObjectToToggle = exitObj;
        Box(fusebox, 1, 1, true);

        Crate("Crate", 4, 0.5f);
        MakeFan("Fan", 6, 4.25f, 90);
    }

    public static Fan MakeFan(string name, float x, float y, float angle)
    {
        GameObject obj = Make(name, x, y);
        obj.transform.rotation = Quaternion.Euler(0, 0, angle);
        Fan fan = obj.AddComponent<Fan>();
        fan.powerOn = true;
        fan.distance = 5;
        fan.speed = 2;
        fan.onSprite = Art("FanOn");
        fan.offSprite = Art("FanOff");
        Make("Sprite", x, y, obj).AddComponent<SpriteRenderer>().sprite = fan.offSprite;
        return fan;
    }

    private static void Crate(string name, float x, float y)
    {
        GameObject crate = Make(name, x, y);
        crate.layer = 8;
        Obj_Properties properties = crate.AddComponent<Obj_Properties>();
        crate.AddComponent<Rigidbody>();
        Box(crate, 1, 1, false);
        properties.solidSprite = Art("Solid");
        properties.liquidSprite = Art("Liquid");
        properties.gasSprite = Art("Gas");
        properties.plasmaSprite = Art("Plasma");
        Make("Sprite", x, y, crate).AddComponent<SpriteRenderer>().sprite = properties.solidSprite;
        properties.groundedTrigger = Make("GroundedTrigger", x, y + 0.6f, crate);
        properties.groundedTrigger.layer = 8;
        Box(properties.groundedTrigger, 1, 0.2f, true);
    }

    private static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    private static void Box(GameObject obj, float width, float height, bool trigger)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
    }

    private static Sprite Art(string name) => new Sprite { name = name };
}
