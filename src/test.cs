/*
 * Leaves afterimages of a skinned character. At a fixed-step interval it bakes the current pose
 * into a standalone mesh object on layer 11 at this object's position and rotation. It can tween
 * that copy's color toward another material's color, and it destroys the copy and its mesh after
 * destroyTime.
 */
using UnityEngine;
using DG.Tweening;

public class test : MonoBehaviour
{
    public SkinnedMeshRenderer m_skinnedMeshRenderer;
    public Material material, end;
    public bool notChangeColor;
    int count;
    public int frame;
    public float destroyTime;
    GameObject preGo;

    public float distance;
    void Start()
    {
        
    }

    int temp;

    void FixedUpdate()
    {
        // A copy is attempted once every frame + 1 fixed steps; with frame = 2, temp goes 0
        // (copy), 2, 1, 0 (copy). The countdown restarts even when the distance check skips the
        // copy.
        if (temp <= 0)
        {
            CreatMesh();
            temp = frame;
        }
        else
        {
            temp--;
        }
    }

    void CreatMesh()
    {
        count++;

        // preGo is reassigned only once the held copy no longer exists, so the gap is measured
        // from that held copy, not the newest one.
        if (preGo && Vector3.Distance(preGo.transform.position, transform.position) < distance)
        {
            return;
        }

        Mesh mesh = new Mesh();
        mesh.name = "test2";        
        // BakeMesh snapshots the current skinned pose into mesh, so the copy stays frozen while
        // the character moves.
        m_skinnedMeshRenderer.BakeMesh(mesh);

        GameObject copy = new GameObject("test2");
        copy.name = "test2";
        copy.layer = 11;
        copy.transform.position = this.transform.position;
        copy.transform.rotation = this.transform.rotation;

        if (!preGo)
        {
            preGo = copy;
        }
        MeshFilter m_meshFilter = copy.AddComponent<MeshFilter>();
        m_meshFilter.mesh = mesh;
        MeshRenderer m_meshRenderer = copy.AddComponent<MeshRenderer>();
        m_meshRenderer.material = material;

        if (!notChangeColor)
        {
            // Tweens the copy's _Color toward end's _Color over 0.4 seconds.
            m_meshRenderer.material.DOColor(end.GetColor("_Color"), .4f);
            // Reading material made this copy its own instance, which goes with the copy.
            Destroy(m_meshRenderer.material, destroyTime);
        }
        // The mesh is a separate asset that is not removed with the GameObject, so both are
        // destroyed.
        Destroy(copy, destroyTime);
        Destroy(mesh, destroyTime);
    }
}
