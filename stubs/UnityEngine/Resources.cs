// Stand-in for UnityEngine's assets: Resources.Load reads the game data (XML files under
// Resources/ beside the program) as TextAssets, hands out the prefabs Host registered by path,
// and gives a blank Sprite named after the path's last part for art that is not here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            if (type == typeof(Sprite)) return assets[path] = new Sprite(path.Substring(path.LastIndexOf('/') + 1));
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".xml"))
                return new TextAsset(File.ReadAllText(file + ".xml")) { name = Path.GetFileName(path) };
            return null;
        }
    }
}
