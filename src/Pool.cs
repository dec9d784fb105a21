/*
 * Object pool for several prefabs. Awake gives each TargetClass its own parent object under this
 * pool and indexes it by prefab name. After PreSpawnDelaytime, Update pre-creates copies a few per
 * frame until each target reaches PreSpawnNum. The Spawn methods look a target up by the name of
 * the passed object. They hand back an inactive copy, found by a wrap-around scan from the last
 * hit, and grow the pool when none is free. A copy counts as free whenever it is inactive, so
 * callers return it by deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Pool : MonoBehaviour
{
    [System.Serializable]
    public class TargetClass
    {
        public GameObject Obj;
        public int PreSpawnNum;
        public bool isUInumber;
        public bool isSlide;
        public bool isBullet;
        [System.NonSerialized]
        public Transform ObjParentTF;

        private GameObject TempObj;
        /// <summary>
        /// CurI is where the next scan for a free copy begins. StartI records that point so the
        /// wrap-around pass stops there.
        /// </summary>
        private int CurI;
        private int StartI;

        [System.NonSerialized]
        public List<GameObject> SpawnObjs = new List<GameObject>();
        /// <summary>
        /// The UI-, Sli- and Bul- getters index these lists with SpawnObjs indices. They therefore
        /// need the matching flag to have been set for every copy added.
        /// </summary>
        public List<UINumber> UISpawnObjs = new List<UINumber>();
        public List<Slider> SliSpawnObjs = new List<Slider>();
        public List<SkillBullet> BulSpawnObjs = new List<SkillBullet>();
        /// <summary>
        /// 生產一物件存起來備用(Add List+1)
        /// </summary>
        public void SetAddObj(bool isRTF)
        {
            // Unity names clones with a "(Clone)" suffix. The list index is appended after that,
            // so the first copy ends up as "<prefab>(Clone)0".
            TempObj = Instantiate(Obj) as GameObject;
            TempObj.name += SpawnObjs.Count;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            SpawnObjs.Add(TempObj.gameObject);
            if (isUInumber)
            {
                UISpawnObjs.Add(TempObj.GetComponent<UINumber>());
            }
            if(isSlide)
            {
                SliSpawnObjs.Add(TempObj.GetComponent<Slider>());
            }
            if(isBullet)
            {
                BulSpawnObjs.Add(TempObj.GetComponent<SkillBullet>());
            }
            
            // Inactive means free. The new copy waits here until a getter activates it.
            TempObj.SetActive(false);
        }
        /// <summary>
        /// 鎖定目標修復無效物件(Replace List)
        /// </summary>
        private Transform FixMissObj(int SpawnObjsI, bool isRTF)
        {
            // Used when a pooled copy has been destroyed elsewhere. A fresh instance replaces it
            // at the same index, so list positions stay aligned.
            TempObj = Instantiate(Obj) as GameObject;
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            return SpawnObjs[SpawnObjsI].transform;
        }
        private UINumber UIFixMissObj(int SpawnObjsI, bool isRTF)
        {
            TempObj = Instantiate(Obj) as GameObject;
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            UISpawnObjs[SpawnObjsI] = TempObj.GetComponent<UINumber>();
            return UISpawnObjs[SpawnObjsI];
        }
        private Slider SliFixMissObj(int SpawnObjsI, bool isRTF)
        {
            TempObj = Instantiate(Obj) as GameObject;
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            SliSpawnObjs[SpawnObjsI] = TempObj.GetComponent<Slider>();
            return SliSpawnObjs[SpawnObjsI];
        }

        private SkillBullet BulFixMissObj(int SpawnObjsI, bool isRTF)
        {
            TempObj = Instantiate(Obj) as GameObject;
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            BulSpawnObjs[SpawnObjsI] = TempObj.GetComponent<SkillBullet>();
            return BulSpawnObjs[SpawnObjsI];
        }

        public UINumber UIGetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            UINumber RetObj = UIGetHideTF(isRTF);
            if (parentTF == null)
            {
                // With no parent given, a copy that an earlier call moved under another parent is
                // pulled back to the target's own parent.
                if (RetObj.transform.parent != ObjParentTF)
                {
                    SetParent(RetObj.transform, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(RetObj.transform, parentTF, isRTF);
            }
            // Placed after parenting, as a UI parent keeps local values and would move a world
            // position set before.
            RetObj.transform.position = pos;
            RetObj.transform.rotation = rot;
            RetObj.gameObject.SetActive(true);
            return RetObj;
        }

        public Slider SliGetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            Slider RetObj = SliGetHideTF(isRTF);
            if (parentTF == null)
            {
                if (RetObj.transform.parent != ObjParentTF)
                {
                    SetParent(RetObj.transform, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(RetObj.transform, parentTF, isRTF);
            }
            // Set in world space after parenting, for the same reason as in UIGetSpawn.
            RetObj.transform.position = pos;
            RetObj.transform.rotation = rot;
            RetObj.gameObject.SetActive(true);
            return RetObj;
        }

        public SkillBullet BulGetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            SkillBullet RetObj = BulGetHideTF(isRTF);
            if (parentTF == null)
            {
                if (RetObj.transform.parent != ObjParentTF)
                {
                    SetParent(RetObj.transform, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(RetObj.transform, parentTF, isRTF);
            }
            RetObj.transform.position = pos;
            RetObj.transform.rotation = rot;
            RetObj.gameObject.SetActive(true);
            return RetObj;
        }

        public Transform GetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            Transform RetObj = GetHideTF(isRTF);
            if (parentTF == null)
            {
                if (RetObj.transform.parent != ObjParentTF)
                {
                    SetParent(RetObj, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(RetObj, parentTF, isRTF);
            }
            RetObj.position = pos;
            RetObj.rotation = rot;
            RetObj.gameObject.SetActive(true);
            return RetObj;
        }

        private void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
        {
            if (isRTF)
            {
                // worldPositionStays false keeps the child's local values. This suits
                // RectTransforms under UI parents; the other branch keeps the world pose instead.
                selfTF.SetParent(parentTF, false);
            }
            else
            {
                selfTF.SetParent(parentTF);
            }
        }

        private Slider SliGetHideTF(bool isRTF)
        {
            // Scans from CurI to the end, then from 0 up to StartI. It returns the first inactive
            // copy, or rebuilds a destroyed one, and leaves CurI one past the hit.
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                // Unity's bool conversion on an Object is false for a destroyed object, which
                // sends it to the rebuild branch.
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return SliSpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return SliFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return SliSpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return SliFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            // Every copy is in use, so one more is added. CurI is reset to 0, and the next scan
            // starts from the beginning.
            SetAddObj(isRTF);
            CurI = 0;
            return SliSpawnObjs[SpawnObjs.Count - 1];
        }
        /// <summary>
        /// 找沒人用的物件
        /// </summary>
        private UINumber UIGetHideTF(bool isRTF)
        {
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return UISpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return UIFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return UISpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return UIFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            SetAddObj(isRTF);
            CurI = 0;
            return UISpawnObjs[SpawnObjs.Count - 1];
        }

        private Transform GetHideTF(bool isRTF)
        {
            // Example: four copies, CurI 2, copies 2 and 3 active, copy 0 inactive. The first pass
            // ends with CurI 4. The second pass returns copy 0 and sets CurI to 1.
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            SetAddObj(isRTF);
            CurI = 0;
            return SpawnObjs[SpawnObjs.Count - 1].transform;
        }

        private SkillBullet BulGetHideTF(bool isRTF)
        {
            // Same scan again, returning the SkillBullet entry for the found index.
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return BulSpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return BulFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return BulSpawnObjs[CurI - 1];
                    }
                }
                else
                {
                    CurI++;
                    return BulFixMissObj(CurI - 1, isRTF);
                }
                CurI++;
            }
            SetAddObj(isRTF);
            CurI = 0;
            return BulSpawnObjs[SpawnObjs.Count - 1];
        }
    }

    private Transform ThisTF;
    private bool IsRectTransform;

    /// <summary>
    /// Seconds to wait after Start before pre-spawning begins.
    /// </summary>
    public float PreSpawnDelaytime;
    /// <summary>
    /// 場景上一開始要生產的物件
    /// </summary>
    public TargetClass[] _Targets;

    /// <summary>
    /// 每幀預先生產的數量
    /// </summary>
    public int PreSpawnNumWithFrame = 3;
    public bool IsDontDestroyOnLoad = true;

    /// <summary>
    /// 本幀已生產的數量
    /// </summary>
    private int CurPreSpawnNumWithFrame;
    /// <summary>
    /// 現在生產到第幾個Target
    /// </summary>
    private int CurPreSpawnTargetsI;
    private bool IsPreSpawn;
    /// <summary>
    /// Maps prefab name to index in _Targets. The Spawn methods depend on it.
    /// </summary>
    private Dictionary<string, int> TargetDic = new Dictionary<string, int>();

    private void Awake()
    {
        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        // A RectTransform on the pool object switches all parenting to UI mode, which keeps local
        // values.
        if (GetComponent<RectTransform>())
        {
            IsRectTransform = true;
        }
        
        ThisTF = transform;
        for (int I = 0; I < _Targets.Length; I++)
        {
            // Dictionary.Add throws if two targets share a prefab name, so prefab names must be
            // unique.
            TargetDic.Add(_Targets[I].Obj.name, I);
            if(IsRectTransform)
            {
                // In UI mode, each target's parent object gets a RectTransform so UI copies can
                // sit under it.
                _Targets[I].ObjParentTF = new GameObject(_Targets[I].Obj.name).AddComponent<RectTransform>().transform;
                _Targets[I].ObjParentTF.SetParent(ThisTF, false);
            }
            else
            {
                _Targets[I].ObjParentTF = new GameObject(_Targets[I].Obj.name).transform;
                _Targets[I].ObjParentTF.SetParent(ThisTF);
            }
        }
    }

    void Start()
    {
        // Pre-spawning only switches on after the delay elapses in this coroutine.
        StartCoroutine(StartPreSpawn(PreSpawnDelaytime));
    }

    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        IsPreSpawn = true;
    }

    void Update()
    {
        if (IsPreSpawn)
        {
            CurPreSpawnNumWithFrame = 0;
            // Each iteration either adds one copy or moves on to the next target, and both use up
            // the per-frame budget. Example: budget 3, target 0 needs 2. The first frame adds two
            // copies and then advances to target 1.
            while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
            {
                // The count includes copies created on demand by Spawn calls, so those also count
                // toward PreSpawnNum.
                if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
                {
                    _Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
                }
                else
                {
                    CurPreSpawnTargetsI++;
                    if (CurPreSpawnTargetsI >= _Targets.Length)
                    {
                        // Once past the last target, pre-spawning stops for good.
                        IsPreSpawn = false;
                        return;
                    }
                }
                CurPreSpawnNumWithFrame++;
            }
        }
    }
    /// <summary>
    /// 從目標Target找空物件而且必須是這個生產廠的物件(設不成功先)
    /// </summary>
    /// <param name="obj">要拿的物件</param>
    /// <param name="pos">位置</param>
    /// <param name="rot">角度</param>
    public Slider SliSpawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        // Lookup is by obj.name, so the passed object must have a name registered in Awake; an
        // unknown name makes the dictionary throw KeyNotFoundException.
        return _Targets[TargetDic[obj.name]].SliGetSpawn(pos, rot, null, IsRectTransform);
    }

    public SkillBullet BulSpawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        return _Targets[TargetDic[obj.name]].BulGetSpawn(pos, rot, null, IsRectTransform);
    }

    public UINumber UISpawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        return _Targets[TargetDic[obj.name]].UIGetSpawn(pos, rot, null, IsRectTransform);
    }

    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null, IsRectTransform);
    }
    /// <param name="parentTF">生產的父層級(沒設以設定的mom為主)</param>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
    {
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
    }
}
