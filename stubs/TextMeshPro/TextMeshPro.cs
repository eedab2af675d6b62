// Stand-in for TextMesh Pro (TMPro.TextMeshPro): a text holder on a mesh renderer; nothing is laid out or drawn.
using UnityEngine;

namespace TMPro
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36f;
        public Material fontSharedMaterial;

        public Renderer renderer
        {
            get { var r = GetComponent<Renderer>(); return r != null ? r : gameObject.AddComponent<MeshRenderer>(); }
        }
    }
}
