/*
 * Data-only component whose public fields are set in the inspector.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
    public int Id;

    public int AnimatorI;

    public bool IsStandRelease;

    public float SkillCd;

    public int CostMp;

    public int CostMpUpWithLevel;

}
