// Stand-in for UnityEngine.UI: the plain components the scripts set, holding their values.
// Nothing is drawn; Host prints every active Text as the screen. A Button or Slider holds the
// persistent call of its OnClick or OnValueChanged (target, method, argument) as a scene file
// sets it; Host makes the call when the button is tapped or the slider dragged.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField] string current = "";

        // As in Unity, a null text is kept as an empty one.
        public string text { get { return current; } set { current = value ?? ""; } }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        [SerializeField] internal Object target;
        [SerializeField] internal string method;
        [SerializeField] internal string argument;
    }

    public class Button : Selectable
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        [SerializeField] float current;

        public float value
        {
            get { return current; }
            set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }
}
