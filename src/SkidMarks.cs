/*
 * Builds a skid-mark strip mesh. Callers add sections one at a time, chaining each one to the
 * index of the previous one, and the sections live in a ring buffer of maxMarks slots. LateUpdate
 * rebuilds the whole mesh every frame. It draws one quad between each section and its predecessor,
 * as long as that predecessor has not been overwritten. Section edges sit half of markWidth to
 * either side of the direction of travel.
 */
using UnityEngine;

/// <summary>
/// Holds one point of a mark: its lifted centre, the surface normal, the edge points and tangent
/// (filled once a predecessor is known), the alpha intensity, and the global index of the preceding
/// section, or -1 when the section starts a chain.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class markSection
{
    public Vector3 pos = Vector3.zero;       //原点
    public Vector3 normal = Vector3.zero;    //法线方向
    public Vector4 tangent = Vector4.zero;
    public Vector3 posl = Vector3.zero;
    public Vector3 posr = Vector3.zero;
    public float intensity;     //明暗程度
    public int lastIndex;       //记录上一个记录点的下标
}

public class SkidMarks : MonoBehaviour
{
    /// <summary>
    /// This is set in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static SkidMarks skid;
    public int maxMarks = 100;          //最大数量
    public GameObject smoke;
    public float markWidth = 0.275f;    //标记线宽
    public float groundOffset = 0.02f;  //偏移量（防止渲染覆盖于地面上）
    public float minDistance;

    private int indexShift;
    /// <summary>
    /// Counts the sections ever added. It keeps growing past maxMarks, and numMarks % maxMarks
    /// picks the slot to overwrite.
    /// </summary>
    private int numMarks;
    private markSection[] skidmarks;
    private bool updated;
    void Awake()
    {
        skid = this;
        // Every slot is filled up front, so AddSkidMark and LateUpdate can read any slot without
        // null checks.
        skidmarks = new markSection[maxMarks];
        //实例化

        for (int i = 0; i < maxMarks; i++)
        {
            skidmarks[i] = new markSection();
        }

        //生产Mesh
        if (GetComponent<MeshFilter>().mesh == null)
        {
            GetComponent<MeshFilter>().mesh = new Mesh();
        }
    }
    /// <summary>
    /// 增加一个线条
    /// </summary>
    /// <param name="pos">原点位置</param>
    /// <param name="normal">法线方向</param>
    /// <param name="intensity">明亮度</param>
    /// <param name="lastIndex">上一个线头</param>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        if (intensity > 1.0f)
            intensity = 1.0f;
        if (intensity < 0.0f)
            return -1;

        markSection markSection = skidmarks[numMarks % maxMarks];
        //设置原点位置
        markSection.pos = pos + normal * groundOffset;
        markSection.normal = normal;
        markSection.intensity = intensity;
        markSection.lastIndex = lastIndex;

        //如果有线头记录点
        if (lastIndex != -1)
        {
            markSection lastMarkSection = skidmarks[lastIndex % maxMarks];
            //计算长度与方向
            Vector3 dir = markSection.pos - lastMarkSection.pos;
            // The cross product of travel and normal gives the sideways direction. With markWidth
            // 0.275, each edge sits 0.1375 from the centre.
            Vector3 tangent = Vector3.Cross(dir, normal).normalized;
            //根据宽度设定顶点位置
            markSection.posl = markSection.pos + tangent * markWidth * 0.5f;
            markSection.posr = markSection.pos - tangent * markWidth * 0.5f;
            markSection.tangent = new Vector4(tangent.x, tangent.y, tangent.z, 1.0f);

            // A chain's first section had no direction when it was added, so it borrows this
            // section's tangent and edges.
            if (lastMarkSection.lastIndex == -1)
            {
                lastMarkSection.tangent = markSection.tangent;
                lastMarkSection.posl = lastMarkSection.pos + tangent * markWidth * 0.5f;
                lastMarkSection.posr = lastMarkSection.pos - tangent * markWidth * 0.5f;
            }
        }
        numMarks++;
        updated = true;
        return numMarks - 1;
    }

    void LateUpdate()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();


        int count = 0;
        for (int i = 0; i < numMarks && i < maxMarks; i++)
        {
            // Counts only sections whose predecessor index is above numMarks - maxMarks, meaning
            // it is still in the buffer. With maxMarks 100 and numMarks 150, predecessors 51 and
            // up count. The fill loop below uses the same test, so the arrays are sized exactly.
            if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks)
            {
                count++;
            }
        }
        // Each segment needs four vertices and two triangles of three indices.
        Vector3[] vertices = new Vector3[count * 4];
        Vector3[] normals = new Vector3[count * 4];
        Vector4[] tangents = new Vector4[count * 4];
        Color[] colors = new Color[count * 4];
        Vector2[] uvs = new Vector2[count * 4];
        int[] tris = new int[count * 6];

        count = 0;
        for (int i = 0; i < numMarks && i < maxMarks; i++)
        {
            if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks)
            {
                markSection msNow = skidmarks[i];
                markSection msLast = skidmarks[msNow.lastIndex % maxMarks];

                //顶点位置
                vertices[count * 4] = msLast.posl;
                vertices[count * 4 + 1] = msLast.posr;
                vertices[count * 4 + 2] = msNow.posl;
                vertices[count * 4 + 3] = msNow.posr;


                //四个顶点的朝向，用来实现光照计算的
                //因为四个顶点都在一个平面上，所以normals是一样的   ---- 光照颜色
                normals[count * 4] = msLast.normal;
                normals[count * 4 + 1] = msLast.normal;
                normals[count * 4 + 2] = msNow.normal;
                normals[count * 4 + 3] = msNow.normal;


                //也是顶点朝向,用来法线贴图的
                tangents[count * 4] = msLast.tangent;
                tangents[count * 4 + 1] = msLast.tangent;
                tangents[count * 4 + 2] = msNow.tangent;
                tangents[count * 4 + 3] = msNow.tangent;

                //给顶点加颜色
                colors[count * 4] = new Color(0.0f, 0.0f, 0.0f, msLast.intensity);
                colors[count * 4 + 1] = new Color(0.0f, 0.0f, 0.0f, msLast.intensity);
                colors[count * 4 + 2] = new Color(0.0f, 0.0f, 0.0f, msNow.intensity);
                colors[count * 4 + 3] = new Color(0.0f, 0.0f, 0.0f, msNow.intensity);

                //贴图坐标
                uvs[count * 4] = new Vector2(0.0f, 0.0f);
                uvs[count * 4 + 1] = new Vector2(1.0f, 0.0f);
                uvs[count * 4 + 2] = new Vector2(0.0f, 1.0f);
                uvs[count * 4 + 3] = new Vector2(1.0f, 1.0f);


                //构造出线段
                tris[count * 6] = count * 4;
                tris[count * 6 + 2] = count * 4 + 1;
                tris[count * 6 + 1] = count * 4 + 2;
                tris[count * 6 + 3] = count * 4 + 2;
                tris[count * 6 + 5] = count * 4 + 1;
                tris[count * 6 + 4] = count * 4 + 3;

                count++;
            }
        }

        // Vertices are assigned before triangles because, after Clear, triangle indices are
        // checked against the current vertex count.
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.tangents = tangents;
        mesh.triangles = tris;
        mesh.colors = colors;
        mesh.uv = uvs;
    }

}
