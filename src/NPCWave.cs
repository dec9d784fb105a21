/*
 * Drives a scene's enemy spawning wave by wave, along with the level-clear check. Start builds one
 * Road per Area from that Area's child transforms. OnEnable registers the static npcWave, marks
 * elite and boss waves in the UI, and turns prop weights into running sums. While the game runs
 * outside the guide level, Update calls create every frame. create steps through waves, then
 * entries, then spawn counts, holding live enemies under maxEnemyCount. After the last wave it
 * either declares a win or opens the door in endless mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One spawn entry of a wave. The entry spawns count copies of enemy at the given level after deley
/// seconds; entries with showUIblood spawn at a boss point instead of on a road.
/// </summary>
[Serializable]
public class Enemys
{
    public GameObject enemy;
    public int count;
    [Tooltip("延迟")]
    public float deley;
    public bool showUIblood;
    public int level=1;
}

public class NpcWave : MonoBehaviour {
    public BossName bossname;
    public bool norMalLevel;        //显示关卡进度
    public int levelExp;            //关卡通过经验数
    public int levelCoins;
    [Tooltip("过关条件")]
    public LevelType leveType;      //关卡类型
    [Tooltip("场景限制怪物数量")]
    public int maxEnemyCount;       //当前场景限制最大的小怪数量
    public Transform[] Area;        //存放场景路径点数组的数组
    public Road[] roads;            //存放场景路径点的列表
    public EnemyWave[] waves;       //场景的波数组
    private int curwave;            //场景当前的波数
    private int curCount;           //怪物创建的数量
    private int curwaveindex;       //怪物数组的为职
    private int curEnemyNum;        //当前小怪数量
    private int area;
    public Props[] props;
    public BossProps[] bossprops;
    public Transform[] bossPoints;
    public static NpcWave npcWave;

    public GameObject[] sceneAnima;

    public Transform[] guideBithPoint;


    /// <summary>
    /// Road points are the direct children of each Area, in child order, so roads[i] lines up with
    /// Area[i] and with the area index chosen in create.
    /// </summary>
    void Start()
    {
        curwave = 0;
        curCount = 0;
        curEnemyNum = 0;
        curwaveindex = 0;
        distance = 100;
        roads = new Road[Area.Length];
        for (int i = 0; i < roads.Length; i++)
        {
            roads[i] = new Road();
        }
        for (int i = 0; i < roads.Length; i++)
        {
            roads[i].roadPoint = new List<Transform>();
            for (int j = 0; j < Area[i].childCount; j++)
            {
                roads[i].roadPoint.Add(Area[i].GetChild(j));
            }
        }
    }
    private float distance;

    public GameObject[] guiderPoints;
   private float temptime;
    public bool cancreat;
    public GameObject door;
    bool showbossTip;
    public int count;
    void Update()
    {
        // Spawning stops once the player has won and pauses while cuttime is positive.
        if (Player.Self && Player.Self._StateEnum == Player.StateEnum.Win) return;
        if (Player.Self.cuttime > 0) return;
        if (Data.GameRun&& Player.Self&& leveType != LevelType.Newerguide)
        {

           count=Data.Self._Enemys.Count;
            create();
        }
    }
    void OnEnable()
    {
        // guiderCreat reads guiderPoints through this static, so this component must be enabled
        // before it.
        npcWave = this;
        if (leveType != LevelType.Newerguide && leveType != LevelType.SaveGuarder)
        {
            // UI markers take 1-based wave numbers: waves[2] of type boss is shown as Boss(3).
            UIManager.Self.BossHead(waves.Length);
            for (int i = 0; i < waves.Length; i++)
            {
                if (waves[i].wavetype == WaveType.elite)
                {
                    UIManager.Self.Elite(i + 1);
                }
                else if (waves[i].wavetype == WaveType.boss)
                {
                    UIManager.Self.Boss(i + 1);
                }
            }
        }
        // The weights become running totals: weights 5, 3, 2 give randomNum 5, 8, 10.
        for (int i = 0; i < props.Length; i++)
        {
            int sum = 0;
            for (int j = 0; j <= i; j++)
            {
                sum += props[j].weight;
            }
            this.props[i].randomNum = sum;
        }
    }
    void create()
    {
        // A cleared field re-arms spawning. Otherwise curEnemyNum, which holds the count seen at
        // the last spawn attempt, can end this frame early.
        if (Data.Self._Enemys.Count<=0){
            cancreat = true;
            UIManager.Self.BossNum(curwave);
        }
        else if (curEnemyNum >=maxEnemyCount)
        {
            return;
        }
        // The end of each wave sets cancreat false, so the next wave waits until the field is
        // empty and waves never overlap.
        if (cancreat)
        {
            // distance starts from 100 units on each call, so `area` is the Area nearest the
            // player now; with none within 100 it stays as it was.
            distance = 100;
            for (int i = 0; i < Area.Length; i++)
            {
                if (Vector3.Distance(Area[i].position, Player.Self.ThisTF.position) < distance)
                {
                    distance = Vector3.Distance(Area[i].position, Player.Self.ThisTF.position);
                    area = i;
                }
            }
            if (curwave < waves.Length)
            {
                // showbossTip is never reset, so only the first boss wave shows the tip. Clearing
                // GameRun makes Update skip create until gamerun restores it 2.5 seconds later.
                if(!showbossTip&& waves[curwave].wavetype == WaveType.boss)
                {
                    showbossTip = true;
                    FightUI.fighUI.bosslaile.SetActive(true);
                    Data.GameRun = false;
                    StartCoroutine(gamerun());
                }
                if (curwaveindex < waves[curwave].enemys.Length)
                {
                    // temptime adds frame time until it reaches deley. With deley 2, the entry
                    // spawns on the first frame after about 2 seconds have built up.
                    if (temptime < waves[curwave].enemys[curwaveindex].deley)
                    {
                        temptime += Time.deltaTime;
                    }
                    else
                    {
                        // Starting at curCount lets a capped entry resume. When the cap is hit at
                        // i, curCount keeps i and the method returns. A later frame restarts the
                        // loop there without waiting again, because temptime is still past deley.
                        for (int i = curCount; i < waves[curwave].enemys[curwaveindex].count; i++)
                        {
                            curEnemyNum = Data.Self._Enemys.Count;
                            if (curEnemyNum < maxEnemyCount)
                            {
                                // Blood-bar entries use the boss point farthest from the player.
                                // Others land on a random point of the nearest area's road,
                                // shifted by the int Random.Range(-2, 2), which gives -2 to 1 on x
                                // and z.
                                if (waves[curwave].enemys[curwaveindex].showUIblood)
                                {
                                    int bossPoint = getBossPoint();
                                    Enemy _enemy = UIManager.Self.pool.Spawn(waves[curwave].enemys[curwaveindex].enemy, bossPoints[bossPoint].position, bossPoints[bossPoint].rotation).GetComponent<Enemy>();
                                    _enemy.CurLevel = waves[curwave].enemys[curwaveindex].level;
                                    _enemy.data_instatiate();
                                    _enemy.showUIblood = waves[curwave].enemys[curwaveindex].showUIblood;
                                }
                                else
                                {
                                    Enemy _enemy = UIManager.Self.pool.Spawn(waves[curwave].enemys[curwaveindex].enemy, roads[area].roadPoint[UnityEngine.Random.Range(0, roads[area].roadPoint.Count)].position + new Vector3(UnityEngine.Random.Range(-2, 2), 0, UnityEngine.Random.Range(-2, 2)), Quaternion.identity).GetComponent<Enemy>();
                                    _enemy.CurLevel = waves[curwave].enemys[curwaveindex].level;
                                    _enemy.data_instatiate();
                                    _enemy.showUIblood = waves[curwave].enemys[curwaveindex].showUIblood;
                                }
                            }
                            else
                            {
                                curCount = i;
                                return;
                            }
                        }
                        // Resetting here, only after the whole count has spawned, makes the next
                        // entry wait its own delay and start at its first copy.
                        temptime = 0;
                        curCount = 0;
                        curwaveindex++;
                    }

                }
                else
                {
                    // With every entry spawned, the wave ends and cancreat drops until the field
                    // is clear again.
                    curwaveindex = 0;
                    curwave++;
                    cancreat = false;
                }
            }
            else
            {
                // After the last wave, AllKill and KillBoss levels end once no enemies remain. For
                // other level types curwave wraps to 0 and the waves repeat.
                if ((leveType == LevelType.AllKill || leveType == LevelType.KillBoss) && Data.Self._Enemys.Count <= 0)
                {
                    if (!PlayerManager.playmanager.isEndLess)
                    {
                        // If the player cannot win yet, cancreat stays true and this branch is
                        // retried next frame.
                        if (Player.Self._StateEnum != Player.StateEnum.Win && Player.Self.cuttime <= 0 && Player.Self._StateEnum != Player.StateEnum.ViolentAttack)
                        {
                            cancreat = false;
                            Player.Self.playerWin();
                        }
                    }
                    else
                    {
                        cancreat = false;
                        door.SetActive(true);
                    }
                    return;
                }
                curwave = 0;
            }
        }
    }

    /// <summary>
    /// 新手关创建怪物
    /// </summary>
    /// <param name="i">路径与波次的索引</param>
    public void guideCreate(int i)
    {
        // Spawns one enemy on every point of road i, each drawn at random from wave i's entries.
        // Both roads[i] and waves[i] must exist.
        for (int j = 0; j < roads[i].roadPoint.Count; j++) 
        {
            int k = UnityEngine.Random.Range(0, waves[i].enemys.Length);
            Enemy _enemy = UIManager.Self.pool.Spawn(waves[i].enemys[k].enemy, roads[i].roadPoint[j].position, Quaternion.identity).GetComponent<Enemy>();
            _enemy.CurLevel = waves[i].enemys[k].level;
            _enemy.data_instatiate();
            _enemy.showUIblood = waves[i].enemys[k].showUIblood;
        }
    }

    /// <summary>
    /// Returns the index of the boss point farthest from the player. The comparison is strict, so
    /// ties keep the earlier index.
    /// </summary>
    private int getBossPoint()
    {
        float maxdistance = 0;
        int j = 0;
        for (int i = 0; i < bossPoints.Length; i++)
        {
            float d = Vector3.Distance(bossPoints[i].position, Player.Self.ThisTF.position);
            if (d > maxdistance)
            {
                j = i;
                maxdistance = d;
            }
        }
        return j;
    }

    System.Collections.IEnumerator gamerun()
    {
        yield return new WaitForSeconds(2.5f);
        Data.GameRun = true;
    }
}
