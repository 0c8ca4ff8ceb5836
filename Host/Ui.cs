// Helpers for building a scene's objects in code, as a scene file would hold them.
using System;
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

        // A button whose OnClick calls method(arg) on target, a component or a GameObject.
        public static GameObject Button(string name, GameObject parent, UnityEngine.Object target, string method, object arg = null, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<Image>();
            UnityEngine.UI.Button button = go.AddComponent<UnityEngine.UI.Button>();
            button.target = target;
            button.method = method;
            button.argument = arg?.ToString();
            return go;
        }

        // A prefab: objects that wait outside the scene for Instantiate to clone them.
        public static T Prefab<T>(Func<T> make)
        {
            T made = default(T);
            Engine.Build(() => made = make());
            return made;
        }

        // A slider whose OnValueChanged calls method() on target.
        public static Slider Slider(string name, GameObject parent, UnityEngine.Object target, string method)
        {
            Slider slider = Add<Slider>(name, parent);
            slider.target = target;
            slider.method = method;
            return slider;
        }

        public static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            Text label = Add<Text>(name, parent, active);
            label.text = text;
            return label;
        }
    }
}
