/*
 * Keeps the player invincible for as long as this object stays enabled.
 */
using UnityEngine;

public class SkillBuffer : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        Player.Self.invincible = true;
    }

    private void OnDisable()
    {
        Player.Self.invincible = false;
    }
}
