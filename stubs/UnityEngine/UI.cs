// A plain stand-in for Unity's UI: a text and an image, which nothing draws.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Image : Behaviour
{
    public Sprite sprite;
}
