/*
 * Makes the player invincible for exactly as long as this component is enabled.
 */
using UnityEngine;

public class NoHurt : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
	void OnEnable()
    {
        Player.Self.invincible = true;
    }
    void OnDisable()
    {
        Player.Self.invincible = false;
    }
}
