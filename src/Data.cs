/*
 * Holds shared game state through a static instance set in Awake. This covers layer indices and
 * masks built from the named Enemy and Scene layers, enemy, battery, box and prop lists, kill and
 * combo counters, and static values. GameRun is false from Awake until Start, so code that checks
 * it, such as the camera follow, stays idle during that window.
 */
using UnityEngine;
using System.Collections.Generic;

public class Data : MonoBehaviour 
{
	public enum BuildType{Baidu,S_360, Tongyong, INJOY}
	public static Data Self;
	
	public Pool UiPool;

	public string address;

	public int curVersion;
	public int nextVersion;
	
	public static bool GameRun;
	
	public BuildType buildtype;
	
	[System.NonSerialized]
	public int EnemyLayer;
	[System.NonSerialized]
	public int SceneLayer;
	[System.NonSerialized]
	public LayerMask PlayerBullentLayerMask;
	[System.NonSerialized]
	public LayerMask EnemyMoveLayerMask;
	[System.NonSerialized]
	public LayerMask PlayerMoveLayerMask;
	
	[System.NonSerialized]
	public int PlayerLevelSave;
	[System.NonSerialized]
	public int[] CardLevelSaves;
	
	[HideInInspector]
	public List<Enemy> _Enemys;
	
	public List<Enemy> _Batterys;
	[HideInInspector]
	public List<Enemy> _Boxs;

	public List<Prop> props;
	
	public static int guideCount;
	
	void Awake()
	{
		Self = this;
		GameRun = false;
		EnemyLayer = LayerMask.NameToLayer("Enemy");
		SceneLayer = LayerMask.NameToLayer("Scene");
		// Each mask sets one bit per layer; with Enemy at 8 and Scene at 9 the bullet mask is 256
		// + 512 = 768, and adding works because the layers differ.
		PlayerBullentLayerMask =(1 << EnemyLayer) + (1 << SceneLayer);
		EnemyMoveLayerMask =  1 << EnemyLayer;
		PlayerMoveLayerMask =  1 << SceneLayer;
		
		props=new List<Prop>();
		_Batterys=new List<Enemy>();
	}
	
	void Start()
	{
		GameRun = true;
	}
	

	#region 挑战模式
	public int CurChapterLevel;
	public bool IsGameWin;
	#endregion
	public int CurKillEnemyNum;	//当前杀死的怪物数量
	public int CurKillEnemyHomeNum;	//当前杀死的怪物老家数量

	public int CurEnemyLevel;	

	[System.NonSerialized]
	public int CurComboNum;//连击数量

	
	//Dictionary{int数字id, Transform物体}列分钟经典组合
	private Dictionary<int, Transform> iDictionary;

	#region 相关数据
	public static int DodgePre;
	public static int ComboPre;
	public static int ViolentPre;
	public static int HeaveHitPre;
	#endregion

}
