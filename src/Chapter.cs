/*
 * Serializable inspector data for one stage: its goal type and count, enemy level, spawn homes,
 * enemy waves with per-enemy counts, prop drop weights and missions. It has no logic of its own.
 */
using UnityEngine;

public class Chapter : MonoBehaviour
{
	[System.Serializable]
	public class MissionClass
	{
		public MissionEnum _MissionEnum;
		public int Number;
	}
	[System.Serializable]
	public class EnemyWaveClass
	{
		public EnemyClass[] Enemys;
		public int NextTime;
	}
	[System.Serializable]
	public class EnemyClass
	{
		public GameObject Obj;
		public int Num;
	}
	[System.Serializable]
	public class PropWeightClass
	{
		public int Bomb;
		public int Gear;
		public int Bullet;
		public int Shield;
		public int HP;
		public int GunBox;
	}
	[System.Serializable]
	public class EnemyHomeClass
	{
		public Transform TF;
		public int Num;
	}
	public enum TargetEnum
	{
	   KillNuber,
	   Protect,
	   KillBoss,
	   Destroy
	}
	public TargetEnum _TargetEnum;
	public int TargetNum;
	public int SceneI;
	public int EnemyLevel;
	public int LoopPoint;
	public float FirstWaitTime;
	public PropWeightClass PropWeight;
	public EnemyHomeClass[] _SpawnEnemyHomes;
	public EnemyWaveClass[] EnemyWaves;
	/// <summary>
	/// Created in code as an array of three empty slots.
	/// </summary>
	public MissionClass[] Missions = new MissionClass[3];
}
