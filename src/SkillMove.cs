/*
 * After delay seconds, moves Parent forward at speed each frame unless notMove is set or a raycast
 * finds layer 0 within 2 units of the player's body center. Unless notrotation is set, it also
 * turns Parent toward the player.
 */
using UnityEngine;

public class SkillMove : MonoBehaviour {

    public GameObject Parent;

    public float speed = 8;

    public bool notMove;

    public bool notrotation;

    public float delay;

    bool run;

    Vector3 dir;

    void OnEnable()
    {
        run = false;
        Invoke("changerun", delay);
    }
    void changerun()
    {
        run = true;
    }

    void Update()
    {
        if (!run) return;
        dir = Player.Self.ThisTF.position - Parent.transform.position;
        // Zeroing y keeps the turn horizontal, so Parent never tilts toward the player's height.
        dir.y = 0;
        if (!notMove)
        {
            if (!Physics.Raycast(Player.Self.bodyCenter.position, transform.forward, 2, 1))
            {
                Parent.transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
        }
        if (!notrotation)
        {
            Parent.transform.rotation = Quaternion.Slerp(Parent.transform.rotation, Quaternion.LookRotation(dir), 10 * Time.deltaTime);
        }
    }

}
