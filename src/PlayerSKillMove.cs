/*
 * Implements a dash skill. After delay seconds it turns on motion blur. While the left mouse
 * button is held, it moves the player toward the point the cursor hits on layer 8. Movement stops
 * when a layer-0 collider lies within 1 unit ahead. Disabling cancels a pending start and turns
 * the blur off.
 */
using UnityEngine;

public class PlayerSKillMove : MonoBehaviour
{
    public float speed;
    public float delay;

    // Move Skill bool value 
    private bool run = false;
    private Vector3 vec;
    
    private void OnDisable()
    {
        CancelInvoke("changeRun");
        //关闭画面残影效果
        Camera.main.gameObject.GetComponent<MotionBlur>().enabled = false;
    }
    private void OnEnable()
    {
        // run is reset on every enable, so each use waits the full delay again.
        run = false;
        Invoke("changeRun", delay);
    }
    void changeRun()
    {
        run = true;
        //开起画面残影效果
        Camera.main.gameObject.GetComponent<MotionBlur>().enabled = true;
        Camera.main.gameObject.GetComponent<MotionBlur>().blurAmount = 0.4f;
    }
    void Update()
    {
        if (!run)
            return;
        //获取鼠标按下位置  
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
            {
                // If the cursor ray misses, vec keeps its last value and the player keeps moving
                // that way.
                vec = hit.point - Player.Self.ThisTF.position;
                vec.y = 0;
            }
            if (!Physics.Raycast(Player.Self.forntP.position, transform.forward, 1f, 1 << 0))
                Player.Self.ThisTF.Translate(vec.normalized * speed * Time.deltaTime, Space.World);
        }
    }
}
