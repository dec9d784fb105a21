/*
 * Each time it is enabled, spawns count pooled sprider copies around this object at the parent's
 * level, then disables itself.
 */
using UnityEngine;

public class SplitSprider : MonoBehaviour
{
    public Enemy parnt;
    public GameObject sprider;
    public int count;

    void OnEnable()
    {
        for (int i = 0; i < count; i++)
        {
            // The integer Range excludes 4, so the x and z offsets run from -3 to 3.
            Enemy sp = UIManager.Self.pool.Spawn(sprider, transform.position + new Vector3(UnityEngine.Random.Range(-3, 4), 0, UnityEngine.Random.Range(-3, 4)), Quaternion.identity).GetComponent<Enemy>();
            sp.CurLevel = parnt.CurLevel;
            sp.data_instatiate();
        }

        this.gameObject.SetActive(false);
    }
}
