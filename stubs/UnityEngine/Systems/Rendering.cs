// Stand-in for UnityEngine's rendering types: Renderer kinds, Material, Shader, Mesh, MeshFilter, Sprite, Texture (engine not available here; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Here a mesh's arrays and a renderer's materials are the stored objects themselves. In Unity,
    /// array getters return copies and reading material or materials makes per-renderer instances.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>
        /// This stub gives a new Shader for any name. Unity returns null when no shader by that
        /// name is found.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    // Keeps the property values set on it.
    public class Material : Object
    {
        public Shader shader;
        private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            vectors = new Dictionary<string, Vector4>(source.vectors);
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public void SetColor(string name, Color value) { vectors[name] = new Vector4(value.r, value.g, value.b, value.a); }

        // An unset color reads white.
        public Color GetColor(string name)
        {
            Vector4 v;
            return vectors.TryGetValue(name, out v) ? new Color(v.x, v.y, v.z, v.w) : new Color(1, 1, 1, 1);
        }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; return vectors.TryGetValue(name, out v) ? v : Vector4.zero; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float f; return floats.TryGetValue(name, out f) ? f : 0f; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
        public Vector2 GetTextureScale(string name) { Vector2 v; return scales.TryGetValue(name, out v) ? v : new Vector2(1, 1); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        private Material[] mats = new Material[0];

        // No per-renderer instance is made: material and sharedMaterial are the same object.
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] == null)
                {
                    material = new Material((Shader)null);
                }
                return mats[0];
            }
            set
            {
                if (mats.Length == 0)
                {
                    mats = new Material[1];
                }
                mats[0] = value;
            }
        }

        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { material = value; } }
        /// <summary>
        /// Reading materials gives the stored Material objects. Unity instantiates a copy of each
        /// for this renderer.
        /// </summary>
        public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = value != null ? (Material[])value.Clone() : new Material[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        // Copies the shared mesh's data into mesh.
        public void BakeMesh(Mesh mesh)
        {
            // The undeformed shared mesh is copied, without tangents or colors. Unity bakes the
            // current skinned pose.
            mesh.Clear();
            if (sharedMesh != null)
            {
                mesh.vertices = (Vector3[])sharedMesh.vertices.Clone();
                mesh.triangles = (int[])sharedMesh.triangles.Clone();
                mesh.normals = (Vector3[])sharedMesh.normals.Clone();
                mesh.uv = (Vector2[])sharedMesh.uv.Clone();
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Color[] colors = new Color[0];
        public Vector2[] uv = new Vector2[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            normals = new Vector3[0];
            tangents = new Vector4[0];
            colors = new Color[0];
            uv = new Vector2[0];
        }

        // Each vertex gets the normalized sum of its triangles' face normals.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += f;
                n[b] += f;
                n[c] += f;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            normals = n;
        }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// mesh and sharedMesh are one field. In Unity, reading mesh gives this filter its own copy
        /// of the shared mesh.
        /// </summary>
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
