using UnityEngine;
using System.Collections;

public class testIce : MonoBehaviour
{
    public Material[] textures;
    public Material material;
    public SkinnedMeshRenderer m_skinnedMeshRenderer;
    MeshRenderer meshRenderer;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each enable bakes the current pose into a new static copy and plays the material sequence on
    /// it.
    /// </summary>
    void OnEnable()
    {
        Mesh mesh = new Mesh();
        mesh.name = "test2";
        m_skinnedMeshRenderer.BakeMesh(mesh);

        GameObject gameObject = new GameObject("test2");
        gameObject.name = "test2";
        gameObject.transform.position = this.transform.position;
        gameObject.transform.rotation = this.transform.rotation;

        MeshFilter m_meshFilter = gameObject.AddComponent<MeshFilter>();
        m_meshFilter.mesh = mesh;
        meshRenderer = gameObject.AddComponent<MeshRenderer>();
        meshRenderer.material = material;        
        StartCoroutine(show());
    }

    IEnumerator show()
    {
        // One material every 0.04 s, so ten materials take 0.4 s before the skinned mesh is
        // hidden.
        for(int i=0;i<textures.Length;i++)
        {
            meshRenderer.material = textures[i];
            yield return new WaitForSeconds(0.04f);
        }
        m_skinnedMeshRenderer.gameObject.SetActive(false);
    }
}
