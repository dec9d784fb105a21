/*
 * On each enable, shows num as a row of digit sprites and hides the unused images.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewBehaviourScript1 : MonoBehaviour {
	public Image[] image;
	public Sprite[]  sprite;
	public int num;
	void OnEnable () {
		Debug.Log (12304.ToString().ToCharArray());
		SetImg (num,image);
	}
	public void SetImg(int num,Image[] image){
		int count = num.ToString ().Length;

		for (int i = 0; i<count;i++) {
			// Substring(i) keeps the digits from position i onward, and dividing by 10^(count-1-i)
			// leaves digit i, e.g. 472 at i=1 gives 72/10=7.
			image[i].sprite = sprite[int.Parse(num.ToString().Substring (i))/(int)Mathf.Pow (10,count-1-i)];
			image[i].gameObject.SetActive (true);
		}
		for (int i =count;i<image.Length;i++) {
			image[i].gameObject.SetActive (false);
		}
	}
}
