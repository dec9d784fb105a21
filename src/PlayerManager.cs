/*
 * Sets up a level's player. On enable it becomes the static instance, spawns the character chosen
 * in FigureInterface at BothPoint, and moves the camera rig there. It then loads three skill flags
 * from PlayerPrefs and may spawn a pet beside the player. selectPlayer swaps the active entry of
 * players with two 0.7 s tweens and retargets enemies at once.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class PlayerManager : MonoBehaviour {


    public GameObject[]  players;
    public GameObject[] pets;
    public int curPlayer = 0;
    public static PlayerManager playmanager;
    public GameObject cameraFollow;

    public bool isEndLess;

    public bool invincible;

    //所有玩家出生点
    public Transform BothPoint;
    void Awake() {
    }
    
	// Use this for initialization
	void Start () {
    }
	

	// Update is called once per frame
	void Update () {
	}
    void OnEnable()
    {
        playmanager = this;
        // The stored id is one-based, so id 1 selects index 0 of characters.
        curPlayer = FigureInterface.CurrAtm.id - 1;
        Instantiate(UIManager.Self.characters[curPlayer], BothPoint.position, BothPoint.rotation);
        cameraFollow.transform.position = BothPoint.position;
        
        // 玩家技能
        Data.HeaveHitPre = PlayerPrefs.GetInt("heavyhit", 0);
        Data.DodgePre = PlayerPrefs.GetInt("dodge", 0);
        Data.ViolentPre = PlayerPrefs.GetInt("violent", 0);
        // 玩家宠物
        if (PlayerPrefs.GetInt("PlayPet") > -1 && pets.Length > 0)
        {
            GameObject shuaibing = Instantiate(pets[FigureInterface.PlayPetId], BothPoint.position + new Vector3(UnityEngine.Random.Range(-2, 2), 0, UnityEngine.Random.Range(-2, 2)), BothPoint.rotation) as GameObject;
        }
    }

    public void selectPlayer(int i) {
        

       
        if (curPlayer == i) return;
        // Following is suspended while the two characters tween and resumes only when the incoming
        // one arrives.
        CameraFollow.follow.willfollow = false;
        Vector3 v = players[curPlayer].transform.position;
        players[curPlayer].transform.DOMove(transform.position + Vector3.right * 20, 0.7f).OnComplete(delegate ()
        {
            players[curPlayer].SetActive(false);
        });

        players[i].SetActive(true);
        players[i].transform.DOMove(v, 0.7f).OnComplete(delegate ()
          {
              // curPlayer changes only when this tween completes, not when the swap starts.
              curPlayer = i;
              CameraFollow.follow.willfollow = true;
          }
        );

        //马上更改敌人的视野
        for (int j = 0; j < Data.Self._Enemys.Count; j++)
        {
            Data.Self._Enemys[j].TargetTF = players[i].transform;
        }
    }
    
}
