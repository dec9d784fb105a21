/*
 * Shared enums for enemy hurt reactions, directions, enemy and wave kinds and item types, plus two
 * small structs. CardData pairs a NameValue key with an int value, and WeaponsStar groups the star
 * objects, images and equipped marker for one weapon entry.
 */
using UnityEngine;
using System;

/// <summary>
/// 敌人受伤类型
/// </summary>
public enum EnemyHurtType
{ 
    normalHurt,     // 正常受伤,
    down,    //倒地
    hitFly,  //击飞
    flyToDown,  //击飞倒地
}
/// <summary>
/// 方向枚举
/// </summary>
public enum direction
{
    up,
    down,
    left,
    right,
    forward,
    back,
    /// <summary>
    /// none comes last with value 6, so default(direction) is up, not none.
    /// </summary>
    none,
}

public enum EnemyType
{ 
    normalEnemy,
    miniBoss,
    Boss,
    Paotai,
    Box,
    BattlePlayer,
}

public enum WaveType
{ 
    normal,
    elite,
    boss,
}


public enum PropType
{
    Zuanshi,
    Petfood,
    Coin,
    Hp,
    Mp,//气
    Bigbook,
    Smallbook,
    Duanzaoshi, // 锻造石
    Weapon,

    LanseJz,
    JinseJz,
    ZiseJz,


}


public enum NameValue
{ 
    coin,
    key,
    multiple,
}
public struct CardData
{
    public NameValue key;
    public int value;
}
/// <summary>
/// Serializable lets Unity show and save these fields when a component holds the struct.
/// </summary>
[Serializable]
public struct WeaponsStar
{
    public GameObject[] Stars;
    public UnityEngine.UI.Image beSelect;
    public UnityEngine.UI.Image BGColor;
    public GameObject beEquiped;
}
