/*
 * Serializable per-stage data: power, boss flag, stars, tip, image.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CheckPoint
{
	public string name;
	public int Power;
	public bool isBPause;		//Boss关
	public Image[] Stars;
	public string Tips;
	public Image image;

}
