/*
 * Moves this object toward Target on the horizontal plane, but only while guarder has no active
 * enemies. Every tenth frame it recounts those enemies and drops inactive ones from the list. Each
 * frame it also writes progress toward Target into a UI slider.
 */
using UnityEngine;

public class MoveAI : MonoBehaviour
{
    public float speed;
    public Transform center;
    public Transform Target;

    public Guarder guarder;

    private float distance;
    public bool pause;
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        distance = Target.position.z - transform.position.z;
    }
	// Update is called once per frame
	void Update ()
    {
        if(!Data.GameRun)
        {
            return;
        }
        if (pause)
        {
            return;
        }

        if (Player.Self.pause)
            return;
        if (Player.Self && Player.Self._StateEnum == Player.StateEnum.Win)
            return;
        if (Player.Self && Player.Self._StateEnum == Player.StateEnum.ViolentAttack)
            return;
        if (Tool.FrameCount % 10 == 0)
        {
            guarder.enemyenter = 0;
            for(int i = 0; i < guarder.enemy.Count; i ++)
            {
                if(guarder.enemy[i].activeSelf)
                {
                    guarder.enemyenter++;
                }
                else
                {
                    guarder.enemy.RemoveAt(i);
                    // Step back so the element that shifted into slot i is still checked.
                    i--;
                }
            }
        }
        // Progress is the share of the z gap covered since enable: with distance 100 and a
        // remaining gap of 25, the value is 0.75.
        FightUI.fighUI.PlanePos.value = 1 - (Target.position.z - transform.position.z) / distance;
        if (guarder.enemyenter > 0)
        {

        }
        else
        {
            Vector3 vector = Target.position - transform.position;
            // Zeroing y keeps the turn level, with no pitch.
            vector.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vector), 3 * Time.deltaTime);
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }
}
