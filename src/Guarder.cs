/*
 * Tracks a guarded unit's health: damage lowers curHp, and at zero or below the game stops, death
 * effects switch on and the fail UI follows one second later. While the game runs, Update shows
 * health on the fight UI's plane bar in SaveGuarder levels, or otherwise on a pooled slider kept
 * above the head. MoveTrg triggers add to and remove from the enemy list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Guarder : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it is null until a Guarder starts, and a later instance replaces it.
    /// </summary>
    public static Guarder guarder;

    public List<GameObject>  enemy;

    public int hp;
 	public int curHp;
    public float radius;

    public int enemyenter;
    public GameObject[] deadEffect;

    public GameObject bloodPfe;

    Slider bloodUI;
    public bool isShowBlood;
    public Transform head;

    // Use this for initialization
    void Start () 
    {
        guarder = this;
        curHp = hp;

    }

    // Update is called once per frame
    void Update () 
     
    {
        if (!Data.GameRun)
        {
            return;
        }
        if (NpcWave.npcWave.leveType == LevelType.SaveGuarder)
        {
            // Multiplying by 1f forces float division, so 30 of 120 gives 0.25 rather than integer
            // 0.
            FightUI.fighUI.PlaneBlood.value = curHp * 1f / hp;
        }else
        {
            showBlood(isShowBlood);
        }

    }

    public void SetReceiveAttack(int damage)
    {
        // Ignoring hits while the game is stopped also keeps dead from running again after it
        // clears GameRun.
        if (!Data.GameRun)
        {
            return;
        }

        curHp -= damage;
        // Once hit, the overhead bar stays requested; nothing here sets the flag back to false.
        isShowBlood = true;

        if (curHp <= 0)
        {
            dead();
        }

    }

    void dead()
    {
        Data.GameRun = false;
        FailUI.canRevive = false;
        for (int i = 0; i < deadEffect.Length; i++)
        {
            deadEffect[i].SetActive(true);
        }

        StartCoroutine(showdeadUI());
    }

    IEnumerator showdeadUI()
    {
        yield return new WaitForSeconds(1f);
        UIManager.Self.GameFail();
    }

    void showBlood(bool show)
    {

        // While the main camera object is inactive, the bar keeps its last position and
        // visibility.
        if (CameraFollow.follow.mainCamera.activeSelf)
        {
            if (show && curHp > 0)
            {

                // A point 1.5 units above the head goes to screen space, then to UI camera world
                // space, so the slider sits over the head.
                Vector3 screenposFenShu = Camera.main.WorldToScreenPoint(head.position + Vector3.up * 1.5f);
                Vector3 uiscreenposFenShu = UIManager.Self.UICamera.ScreenToWorldPoint(screenposFenShu);
                if (!bloodUI)
                {
                    // The slider is spawned from the pool on first display and reused afterwards,
                    // parented under the game panel with its scale reset.
                    bloodUI = UIManager.Self.pool.Spawn(bloodPfe, Vector3.zero, Quaternion.identity).gameObject.GetComponent<Slider>();
                    bloodUI.transform.SetParent(UIManager.Self.GamePanelObj.transform);
                    bloodUI.transform.localScale = Vector3.one;

                }
                if(!bloodUI.gameObject.activeSelf)
                {
                    bloodUI.gameObject.SetActive(true);
                }
                bloodUI.transform.position = new Vector3(uiscreenposFenShu.x, uiscreenposFenShu.y, 0);
                bloodUI.value = curHp * 1f / hp;
            }else
            {
                // Hidden when not requested or when health is gone, but only once a slider exists.
                if(bloodUI)
                {
                    bloodUI.gameObject.SetActive(false);
                }
            }
        }
    }

}
