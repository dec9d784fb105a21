/*
 * At start, places one copy of each listed prefab at the prefab's own stored position, with
 * identity rotation.
 */
using UnityEngine;

public class CreateScene : MonoBehaviour {


    public GameObject[] scenes;
    void Start()
    {
        for (int i = 0; i < scenes.Length; i++)
        {
            Instantiate(scenes[i], scenes[i].transform.position, Quaternion.identity);
        }
    }

    void Update () {
	
	}
}
