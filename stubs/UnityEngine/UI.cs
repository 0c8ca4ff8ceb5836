// Stand-in for UnityEngine.UI: the plain components the scripts set, holding their values.
// Nothing is drawn; Host prints every active Text as the screen. A Button holds its OnClick
// persistent call (target, method, argument) as a scene file sets it; Host makes the call when
// the button is tapped.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        [SerializeField] internal Object target;
        [SerializeField] internal string method;
        [SerializeField] internal string argument;
    }

    public class Slider : MonoBehaviour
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
