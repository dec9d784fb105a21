/*
 * On Awake, spawns one copy of the UI prefab at this object's position, unrotated and at unit
 * scale.
 */
using UnityEngine;

public class CreateUI : MonoBehaviour
{

    public GameObject UI;
    // Use this for initialization
    void Awake()
    {
        GameObject uiT = Instantiate(UI, transform.position, Quaternion.identity);
        uiT.transform.localScale = Vector3.one;
    }
}
