/*
 * When a Guarder-tagged collider enters, plays the win animation for 1.8 seconds while the game is
 * paused, then calls the player's win routine.
 */
using UnityEngine;
using System.Collections;

public class WinTrg : MonoBehaviour
{
    public GameObject winAnima;
    public GameObject feiji;

	void Start ()
    {
	}
	
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Guarder"))
        { 
            winAnima.SetActive(true);
            feiji.SetActive(false);
            Data.GameRun = false;
            StartCoroutine(win());
            // Stops the guarder's MoveAI so it does not move during the win sequence.
            Guarder.guarder.gameObject.GetComponent<MoveAI>().pause = true;
        }
    }

    IEnumerator win()
    {
        yield return new WaitForSeconds(1.8f);
        winAnima.SetActive(false);
        Data.GameRun = true;
        Player.Self.playerWin();
    }
}
