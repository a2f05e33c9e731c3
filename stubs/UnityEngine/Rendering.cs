// Stand-in for Unity's materials and renderers: names and the material a renderer carries.
namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
    }
}
