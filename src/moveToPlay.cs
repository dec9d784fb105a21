/*
 * A pickup that, on enable, rises 2 units over 0.5 seconds and then homes in on the player's body
 * center at 40 units per second. It hides itself whenever GameRun is false. Touching the player
 * raises curViolent, spawns effect, tweens the violence bar and opens the violence UI when full.
 */
using DG.Tweening;
using UnityEngine;

public class moveToPlay : MonoBehaviour {
    bool run;
    public GameObject effect;

    void Start()
    {
       
    } 
	void Update()
    {
        if (!Data.GameRun)
        {
            gameObject.SetActive(false);
            return;
        }
        if (run)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.Self.bodyCenter.position - transform.position), 10 * Time.deltaTime);
            transform.Translate(Vector3.forward * 40 * Time.deltaTime);
        }
    }

    void OnEnable() {
        run = false;
        // run stays false until the rise finishes, so homing never fights the tween.
        transform.DOMove(transform.position + Vector3.up * 2, 0.5f).SetEase(Ease.InCubic).OnComplete(() =>
            {
                run = true;
            }); 
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Player.Self.curViolent++;
            UIManager.Self.pool.Spawn(effect, transform.position, Quaternion.identity);
            // Multiplying by 1.0f makes this a float division: 3 of 10 gives a fill of 0.3 rather
            // than 0.
            UIManager.Self.violentBar.DOFillAmount(Player.Self.curViolent * 1.0f / Player.Self.playViolent, 0.3f);
            if (Player.Self.curViolent >= Player.Self.playViolent)
            {
                FightUI.fighUI.SetTrue(FightUI.UINum.ViolenceUI);
            }
            gameObject.SetActive(false);
        }
    }
}
