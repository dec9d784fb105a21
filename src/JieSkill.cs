/*
 * On every enable, each point gets a Jie copy destroyed after four seconds, plus a pooled Effect
 * at the same pose.
 */
using UnityEngine;

public class JieSkill : MonoBehaviour {

    public Transform[] points;
    public GameObject Jie;
    public GameObject Effect;
    void OnEnable()
    {
        for (int i = 0; i < points.Length; i++)
        {
            Destroy(Instantiate(Jie, points[i].position, points[i].rotation), 4f);
        }

        for (int i = 0; i < points.Length; i++)
        {
            UIManager.Self.pool.Spawn(Effect, points[i].position, points[i].rotation);
        }
    }

}
