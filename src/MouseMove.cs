/*
 * Offsets this object from its starting position to follow the mouse cursor, scaled by a
 * sensitivity factor.
 */
using UnityEngine;

public class MouseMove : MonoBehaviour
{
    private Vector3 _originalPos;
    [SerializeField]
    private
      float _sensitivity = 0.5f;

    // Use this for initialization
    void Start()
    {
        _originalPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vec = Input.mousePosition;
        vec.x = vec.x / Screen.width;
        vec.y = vec.y / Screen.height;
        vec.x = vec.x - 0.5f;
        vec.y = vec.y - 0.5f;
        // Each axis now runs from -0.5 to 0.5, so with sensitivity 0.5 a cursor at a screen edge
        // moves the object 0.5 units.
        vec *= 2f * _sensitivity;
        transform.position = _originalPos + vec;
    }
}
