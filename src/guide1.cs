/*
 * Spawns enemy waves near the player. Start turns the children of each Area transform into a Road
 * of spawn points. Each frame while the game runs, create counts living enemies. Spawning opens
 * when none remain and iscreat is true, and nothing happens at maxEnemyCount or above. While open,
 * it picks the area nearest the player and waits each group's deley. It then spawns that group's
 * count at random road points, and after a wave's last group it advances curwave and closes
 * spawning until the field empties again. iscreat is only read here.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class guide1 : MonoBehaviour
{
    // *巡逻怪的移动速率是否与玩家相同
    public bool norMalLevel;
    // *关卡过关类型
    // *关卡敌人有限，怪都死了，则通关 (EnemyLimit)
    // *关卡敌人无限， 在一定时间内活下，则通关 (EnemyInfinite)
    [Tooltip("过关条件")]
    public LevelType leveType;
    // *场景限制怪物数量， 当超出数量则停住生成怪
    [Tooltip("场景限制怪物数量")]
    public int maxEnemyCount;
    // 用来存储具体地形对应的所有怪的路径
    public Transform[] Area;
    public Road[] roads;
    public EnemyWave[] waves;

    public static int curwave;
    /// <summary>
    /// Index of the next enemy group within the current wave, rewound to 0 when the wave advances.
    /// </summary>
    private int curwaveindex;
    public static int curEnemyNum;
    private int area;
    private float distance;
    /// <summary>
    /// Accumulated wait toward the current group's deley. It keeps its value across frames and
    /// while spawning is closed.
    /// </summary>
    private float temptime;
    public static bool cancreat;
    public static bool iscreat;

    void Start()
    {
        curwave = 0;
        curEnemyNum = 0;
        curwaveindex = 0;
        distance = 100f;
        // One Road per Area, in the same index order. Whatever roads held before is replaced.
        this.roads = new Road[this.Area.Length];
        for (int i = 0; i < this.roads.Length; i++)
        {
            this.roads[i] = new Road();
        }
        for (int j = 0; j < this.roads.Length; j++)
        {
            this.roads[j].roadPoint = new List<Transform>();
            for (int k = 0; k < this.Area[j].childCount; k++)
            {
                this.roads[j].roadPoint.Add(this.Area[j].GetChild(k));
            }
        }
    }

    void Update()
    {
        if (Data.GameRun && Player.Self)
        {
            this.create();
        }
    }

    private void create()
    {
        // The count is refreshed every frame. Reaching zero opens spawning only when iscreat is
        // true; otherwise cancreat keeps its previous value.
        guide1.curEnemyNum = Data.Self._Enemys.Count;
        if (guide1.curEnemyNum <= 0)
        {
            if (guide1.iscreat)
            {
                guide1.cancreat = true;
            }
        }
        else if (guide1.curEnemyNum >= this.maxEnemyCount)
        {
            // At or above the cap nothing runs this frame, including the delay timer.
            return;
        }

        if (guide1.cancreat)
        {
            this.distance = 100f;
            for (int i = 0; i < this.Area.Length; i++)
            {
                // distance starts from 100 on each call (reset before this loop), so area is the
                // one nearest the player now. If no area is within 100, area stays as it was.
                if (Vector3.Distance(this.Area[i].position, Player.Self.ThisTF.position) < this.distance)
                {
                    this.distance = Vector3.Distance(this.Area[i].position, Player.Self.ThisTF.position);
                    this.area = i;
                }
            }

            UIManager.Self.BossNum(guide1.curwave);

            if (guide1.curwave < this.waves.Length)
            {
                if (this.curwaveindex < this.waves[guide1.curwave].enemys.Length)
                {
                    // With deley 2, about two seconds of frames pass with spawning open before the
                    // group spawns, and then temptime restarts from 0.
                    if (this.temptime < this.waves[guide1.curwave].enemys[this.curwaveindex].deley)
                    {
                        this.temptime += Time.deltaTime;
                    }
                    else
                    {
                        for (int j = 0; j < this.waves[guide1.curwave].enemys[this.curwaveindex].count; j++)
                        {
                            // Spawn position is a random point on the nearest area's road plus
                            // whole-number x and z offsets. Because the integer Random.Range
                            // excludes its upper bound, each offset runs from -4 to 3. An area
                            // with no child points throws here.
                            Enemy enemy =
                                UIManager.Self.pool.Spawn(
                                    this.waves[guide1.curwave].enemys[this.curwaveindex].enemy,
                                    (this.roads[this.area].roadPoint[Random.Range(0, this.roads[this.area].roadPoint.Count)].position + new Vector3(Random.Range(-4, 4), 0.0F, Random.Range(-4, 4))),
                                    Quaternion.identity).GetComponent<Enemy>();
                            enemy.CurLevel = this.waves[guide1.curwave].enemys[this.curwaveindex].level;
                            enemy.data_instatiate();
                        }
                        this.temptime = 0.0F;
                        this.curwaveindex++;
                    }
                }
                else
                {
                    // Past the last group, the next wave waits until the field is empty again with
                    // iscreat true. Once curwave reaches waves.Length, nothing more spawns.
                    this.curwaveindex = 0;
                    guide1.curwave++;
                    guide1.cancreat = false;
                }
            }
        }
    }
}
