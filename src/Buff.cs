using UnityEngine;
using System.Collections.Generic;

/// <summary>/// 控制状态的类，比如计时，效果间隔，以及效果
/// </summary>
public class Buff : MonoBehaviour
{
	public Transform HostTF;//宿主的Transform
	[System.Serializable]
	public class TypeClass
	{
		public int Id;//是哪一个类型：火毒等级等等
		public float EffectNum;//效果单位
		public float CurTime;//当前状态持续时间
		public float Cd;//两次效果的间隔
	}

	List<TypeClass> PoisonTypes = new List<TypeClass>();
	TypeClass NewType = new TypeClass();

	void Awake()
	{
		HostTF = transform;
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		//进行每次计时
		for (int i = 0; i < PoisonTypes.Count; i++)
		{
			// Timers are only counted down here; entries past zero stay in the list, and EffectNum
			// is not applied in this class.
			PoisonTypes[i].CurTime -= Tool.DeltaTime;
		}
	}

	/// <summary>///设置时间后的Buff
	/// </summary>
	/// <param name="buffEnumType">Buff枚举.</param>
	/// <param name="id">Id.</param>
	/// <param name="effectNum">Effect number.</param>
	/// <param name="time">Time.</param>
	/// <param name="cd">Cd.</param>
	public void SetBuff(BuffEnum buffEnumType, int id , float effectNum , float time , float cd)
	{
		// A new instance on each call, because SetAddBuff stores this object itself in the list.
		NewType = new TypeClass();
		NewType.Id = id;
		NewType.EffectNum = effectNum;
		NewType.CurTime = time;
		NewType.Cd = cd;

		// Only BuffEnum.State is stored; any other value is dropped.
		switch (buffEnumType)
		{
		    case BuffEnum.State:
			   SetAddBuff(PoisonTypes);
		       break;
		}
	}

	void SetAddBuff(List<TypeClass> types)
	{
		//重叠判断【最新的为准】
		for (int i = 0 ; i < types.Count ; i ++)
		{
			// A matching Id merges instead of stacking: the larger effect, the longer time and the
			// shorter Cd win. E.g. (5, 3 s, cd 1) + (4, 6 s, cd 2) gives (5, 6 s, cd 1).
			if(types[i].Id == NewType.Id)//发现有重叠的，就覆盖之前的
			{
				//效果单位，状态持续时间，获取复合属性
				if(types[i].EffectNum < NewType.EffectNum)
					types[i].EffectNum = NewType.EffectNum;
				if(types[i].CurTime < NewType.CurTime)
					types[i].CurTime = NewType.CurTime;
				if(types[i].Cd > NewType.Cd)
					types[i].Cd = NewType.Cd;
				return;//每次添加状态仅仅是一种
			}
		}

		types.Add(NewType);
	}
}
