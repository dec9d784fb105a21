/*
 * Holds an inspector-assigned array of Unity objects and has no behaviour of its own.
 */
using UnityEngine;
public class ChapterMgr : MonoBehaviour {

    public Object[] objs;
}
