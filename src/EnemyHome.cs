using UnityEngine;

public class EnemyHome : MonoBehaviour {

    public GameObject EnemyObj;
    public float SpawnEnemyCD;
    private float CurSpawnEnemyCD;
    public Transform SpawnPointTF;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
