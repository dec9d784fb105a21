/*
 * Any collider entering adds the player's run totals to the account, then calls the player's win
 * routine.
 */
using UnityEngine;

public class door : MonoBehaviour
{
    void Start ()
    {
        
    }


    /// <summary>
    /// The parameterless form runs for any collider, since no tag is checked.
    /// </summary>
    void OnTriggerEnter()
    {
        EDAccountFace.Money += Player.Self.playcoins;
        EDAccountFace.Diamond += Player.Self.diamond;
        EDAccountFace.BigBook += Player.Self.bbooks;
        EDAccountFace.SmallBook += Player.Self.sbooks;
        Player.Self.playerWin();
    }
}
