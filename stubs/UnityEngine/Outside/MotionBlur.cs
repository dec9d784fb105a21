// Stand-in for Standard Assets' MotionBlur image effect (nothing is drawn here; it keeps its values).
using UnityEngine;

public class MotionBlur : Behaviour
{
    public float blurAmount = 0.8f;
}
