/*
 * While the attached enemy is in the Hide state, spawns pooled hide effects at the enemy's
 * hideEffectPoint each time headPoint has moved more than distance from the last spawn position.
 * The effects are taken from HideEffects in turn. Before each new spawn, the previous effect is
 * turned to face along this object's forward direction.
 */
using UnityEngine;
/*
 * 这是一个路面描边的转场不定长的MESH工具脚本
 * 用于敌人被隐身时的路面描边
 * */


public class creatmesh : MonoBehaviour
{

    /// <summary>
    /// 记录前一次记录控制点的时间切片变量
    /// </summary>
    [System.Serializable]
    public class Point
    {
        public float timeCreated;
        public Vector3 basePosition; //起点
        public Vector3 tipPosition;	//终点
    }

    #region 生成mesh属性设定
    [SerializeField]
    private Material _material;				//拖尾MESH的材质

    public Transform headPoint;
    public GameObject[] HideEffects;
    public GameObject meshPrefab;
    Vector3 preVector3;
    Vector3 nextVector3;
    int count = 0;
    Transform preEffect;
    public Transform pointS;
    public Transform pointE;
    Point startP;
    Point endP;
    /// <summary>
    /// 拖尾mesh本身
    /// </summary>
    private Mesh _trailMesh;
    #endregion



    public Enemy enemy;
    // Use this for initialization
    void Start()
    {
        // Baseline for the first distance check; without it the first comparison would be made
        // against the origin.
        preVector3 = headPoint.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (enemy._StateEnum != Enemy.StateEnum.Hide)   return;
        if (Vector3.Distance(headPoint.position, preVector3) > distance)
        {
            if (preEffect != null)
            {
                preVector3 = headPoint.position;
                preEffect.rotation = Quaternion.LookRotation(transform.forward);
                // count++ modulo the array length cycles the effects: with 3 entries, spawns use
                // indices 0, 1, 2, 0 and so on.
                preEffect = UIManager.Self.pool.Spawn(HideEffects[count++ % HideEffects.Length],enemy.hideEffectPoint.position , transform.rotation);

                preEffect.rotation = Quaternion.LookRotation(transform.forward);
            }
            else
            {
                preVector3 = headPoint.position;
                preEffect = UIManager.Self.pool.Spawn(HideEffects[count++ % HideEffects.Length],enemy.hideEffectPoint.position , transform.rotation);
            }

        }
    }


    public float distance;


}
