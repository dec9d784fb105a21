/*
 * Game-data enums naming bosses, effects, buffs, level goals, mission checks and click targets;
 * some members share a value with another member.
 */
using UnityEngine;

#region 游戏数据
public enum BossName
{ 
    beiliya,
    badun,
    baertexingren,
    gaiouzhake,
    guiliangui,
    gelugelaimu,
    geerzan,
    huoshanguainiao,
    qijiela,

}


public enum EffectEnum
{
    Poison,  // 中毒
    
}
public enum BuffEnum
{
    Poison,  // 中毒
    /// <summary>
    /// State is an alias with value 0, so it compares equal to Poison.
    /// </summary>
    State = Poison,

}

 

public enum LevelType
{
    KillEnemy,
    KillBoss,
    SaveGuarder,
    Newerguide,
    /// <summary>
    /// AllKill is 0 like KillEnemy, so one switch cannot have a case for both.
    /// </summary>
    AllKill = KillEnemy,
}

public enum MissionEnum
{
    PlayerHpPercentMore, // 生存率
    TimeLess, // 战斗时间小时
    KillMore, // 击杀数大于
    HighestComboKillMore, // 连击不小于

    PlayerHurtLess,  // 玩家不受伤
}
#endregion

public enum clickEnum
{ 
    all,
    guidePoint,
    emyPoint,
    none,
    skillPoint,
    comboPoint,
    dodge,
    heavyhit,
}
