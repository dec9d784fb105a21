/*
 * When enabled, freezes the character's current skinned pose into a separate mesh object at this
 * object's position and rotation. A coroutine then steps that copy's material through textures,
 * one every 0.04 seconds, and finally deactivates the skinned renderer's GameObject.
 */
using UnityEngine;
using System.Collections;

public class testIce : MonoBehaviour
{
    public Material[] textures;
    public Material material;
    public SkinnedMeshRenderer m_skinnedMeshRenderer;
    /// <summary>
    /// Set in OnEnable before the coroutine starts, and read by show for every material swap.
    /// </summary>
    MeshRenderer meshRenderer;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnEnable()
    {
        Mesh mesh = new Mesh();
        mesh.name = "test2";
        m_skinnedMeshRenderer.BakeMesh(mesh);

        GameObject copy = new GameObject("test2");
        copy.name = "test2";
        copy.transform.position = this.transform.position;
        copy.transform.rotation = this.transform.rotation;

        MeshFilter m_meshFilter = copy.AddComponent<MeshFilter>();
        m_meshFilter.mesh = mesh;
        meshRenderer = copy.AddComponent<MeshRenderer>();
        meshRenderer.material = material;        
        StartCoroutine(show());
    }

    IEnumerator show()
    {
        // With ten materials the sequence takes about 0.4 seconds. An empty array deactivates the
        // skinned object at once, inside OnEnable.
        for(int i=0;i<textures.Length;i++)
        {
            meshRenderer.material = textures[i];
            yield return new WaitForSeconds(0.04f);
        }
        m_skinnedMeshRenderer.gameObject.SetActive(false);
    }
}
