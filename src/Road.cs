/*
 * Serializable ordered list of Transforms forming one road's points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Road
{
    public List<Transform> roadPoint;
}
