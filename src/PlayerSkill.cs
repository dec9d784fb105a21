/*
 * Holds an inspector-assigned Skills array; Start and Update are empty.
 */
using UnityEngine;


public class PlayerSkill : MonoBehaviour
{
    public Skill[] Skills;

    void Start()
    {
      
    }

    void Update()
    {

    }
}
