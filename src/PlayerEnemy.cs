using UnityEngine;

/// <summary>
/// Adds nothing to Enemy yet; its empty Start and Update shadow none of the base logic shown here.
/// </summary>
public class PlayerEnemy : Enemy
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
