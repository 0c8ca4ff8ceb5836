// Helpers for building a scene's objects in code, as a scene file would hold them.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static class Ui
    {
        public static GameObject Obj(string name, GameObject parent, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            Text label = Add<Text>(name, parent, active);
            label.text = text;
            return label;
        }
    }
}
