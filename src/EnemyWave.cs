using UnityEngine;
using System;

/// <summary>
/// 敌人波次组合
/// </summary>
[Serializable]
public class EnemyWave
{
    //怪物列表
    public Enemys[] enemys;
    //下一波的启动类型
    public WaveType wavetype;
}
