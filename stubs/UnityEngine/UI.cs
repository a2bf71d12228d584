// Stand-in for the Unity engine: the UI components the scripts use (UnityEngine.UI), plain.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Material material = new Material();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
