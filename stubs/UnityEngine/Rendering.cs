// Stand-in for UnityEngine's rendering: nothing is drawn. Renderers, materials and the camera
// only hold the values the scripts read and set; a renderer's bounds are its size (Host sets it)
// scaled by its transform. The screen is a phone's in landscape.
namespace UnityEngine
{
    // Nothing is drawn, so a colour holds nothing.
    public struct Color
    {
        public Color(float r, float g, float b, float a) { }

        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public static Color red { get { return new Color(1, 0, 0, 1); } }

        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public static class Shader
    {
        static System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name) + 1;
        }
    }

    public class MaterialPropertyBlock
    {
        /// <summary>
        /// The value is dropped here; Unity's block keeps it for its Get methods.
        /// </summary>
        public void SetFloat(int nameID, float value) { }

        public void SetColor(int nameID, Color value) { }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        [SerializeField] internal Vector3 size = Vector3.one;
        public int sortingOrder;
        public Material material = new Material();

        public Bounds bounds { get { return new Bounds { size = Vector3.Scale(size, transform.lossyScale) }; } }
    }

    public class MeshRenderer : Renderer
    {
        public void SetPropertyBlock(MaterialPropertyBlock properties) { }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera && camera.enabled) return camera;
                return null;
            }
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }
}
