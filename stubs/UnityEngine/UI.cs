// Stand-in for the Unity engine (UnityEngine): UI components, fonts, EventSystem and GUIText.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            // This is always false here; Unity reports whether the pointer is over an EventSystem
            // object.
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        private static readonly Font arial = new Font { name = "Arial" };

        public string text { get; set; } = string.Empty;
        public Font font { get; set; } = arial;
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public bool vertical { get; set; } = true;
    }
}

namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int advance { get; set; }
        public int glyphWidth { get; set; }
    }

    public class Font : Object
    {
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            // Every character succeeds with a width of 3/5 of the size; Unity returns false for
            // characters missing from the font texture.
            int width = size * 3 / 5;
            info = new CharacterInfo { advance = width, glyphWidth = width };
            return true;
        }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
