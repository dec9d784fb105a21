/*
 * Swaps a scene mesh's material. It returns to normal on a 30-frame check whenever the player
 * reports nothing hidden, and turns transparent in any frame the player's mesh field is this mesh.
 */
using UnityEngine;

public class SceneTransparent : MonoBehaviour
{
    public bool istransparent;
    public Material normal;
    public Material transparent;
    public MeshRenderer mesh;
	
    void Start ()
    {
	}
	
	void Update ()
    {
        // 分散負載，每30帧检查1次
        if (Tool.FrameCount % 30 == 0 && Player.Self.hideobj == false)
        {
            // Comparing first avoids reassigning the material when it is already correct.
            if (mesh.sharedMaterial != normal)
            {
                mesh.sharedMaterial = normal;
            }
        }

        if (Player.Self.mesh && Player.Self.mesh == mesh)
        { 
            if (mesh.sharedMaterial != transparent)
            {
                mesh.sharedMaterial = transparent;
            }
        }
    }
}
