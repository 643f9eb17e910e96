// A stand-in for the Unity engine's UI: what is shown is kept in fields, and nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    // Pressing is done by calling the handler the button is wired to.
    public class Button : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
    }
}
