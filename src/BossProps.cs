/*
 * Serializable entry pairing a prop prefab with a propability value and count.
 */
using UnityEngine;
using System;

[Serializable]
public class BossProps
{
    public GameObject propPrefab;
    public float propability;
    public int count;
}
