using UnityEngine;

/// <summary>
/// Builds a single triangle mesh at start.
/// </summary>
public class tempmesh : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    MeshFilter meshfilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
		Mesh mesh=new Mesh();
        meshfilter.mesh=mesh;
        
        //顶点数组
	    Vector3[] vertices=new Vector3[3];
        //三角数组
		int[] tri=new int[3];
		vertices[0]=new Vector3(0,0,0);
		vertices[1]=new Vector3(0,1,0);
		vertices[2]=new Vector3(5,0,0);
		tri[0]=0;
		// The index order sets the winding, which decides the face direction and normal.
		tri[1]=1;
		tri[2]=2;
        //绑定
		mesh.vertices=vertices;
		mesh.triangles=tri;
        //法向
		mesh.RecalculateNormals();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
