/*
 * Spawns one guide step's enemies and moves the tutorial on to the next guide point once they are
 * gone. OnEnable sets the player's click mode and guide target to this object and shows the fight
 * UI. It then spawns the first enemy entry of waves at every Point, with blood bars hidden. Update
 * waits until the enemy list is empty and the player is idle. It then hides the current guider
 * point, shows the next one and increments Data.guideCount.
 */
using DG.Tweening;
using UnityEngine;

public class guiderCreat : MonoBehaviour {

    public Transform[] Points;

    public EnemyWave waves;

    public int guiderPoint;

    public clickEnum clickenum;

    private bool isCreate;

    void Start()
    {
       
    }
	void Update()
    {
        // isCreate gates this check, so an empty enemy list counts as cleared only after this
        // step's enemies were spawned.
        if(Data.Self._Enemys.Count<=0&& isCreate)
        {
            if (Player.Self.playclick != clickEnum.none)
            {
                Player.Self.playclick = clickEnum.none;
            }
            if (Player.Self._StateEnum == Player.StateEnum.Idle)
            {
                // The bound stops at the last point: with 4 guiderPoints, guideCount goes 0→1→2→3
                // and then stays.
                if (Data.guideCount < NpcWave.npcWave.guiderPoints.Length-1)
                {
                    NpcWave.npcWave.guiderPoints[Data.guideCount].SetActive(false);
                    NpcWave.npcWave.guiderPoints[Data.guideCount + 1].SetActive(true);
                    Data.guideCount++;
                }
            }
        }
    }

    void OnEnable()
    {
        Player.Self.playclick = clickenum;
        UIManager.Self.Fightui.SetActive(true);
        Player.Self.guideTargetvector = this.transform.position;
        if (clickenum == clickEnum.skillPoint&&FightUI.fighUI)
        {
            FightUI.fighUI.guideSkillButton.SetActive(true);
        }
        isCreate = false;
        create();
    }

    void create()
    {
        for (int i = 0; i < Points.Length; i++)
        {
            // Only waves.enemys[0] is used, so Points.Length alone decides how many enemies
            // appear.
            Enemy _enemy = UIManager.Self.pool.Spawn(waves.enemys[0].enemy, Points[i].position, Points[i].rotation).GetComponent<Enemy>();
            _enemy.CurLevel = waves.enemys[0].level;
            _enemy.data_instatiate();
            _enemy.showUIblood = false;
        }
        isCreate = true;
    }
}
