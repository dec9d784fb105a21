/*
 * Serializable inspector entry holding a prop object, an integer weight and randomNum.
 */
using UnityEngine;
using System;

[Serializable]
public class Props
{
    public int weight;
    public GameObject prop;
    public int randomNum;
}
