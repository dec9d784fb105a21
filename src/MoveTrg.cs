/*
 * Keeps the assigned Guarder's enemy list in step with Enemy-tagged colliders, adding them on
 * entry and removing them on exit.
 */
using UnityEngine;

public class MoveTrg : MonoBehaviour {

	
	public Guarder guarder;

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            guarder.enemy.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            guarder.enemy.Remove(other.gameObject);
        }
    }

}
