/*
 * Shop panel: in Awake, when Loading.UUC is set, it hides btn and shows every zhedang object; the
 * Buy methods turn a button id into a PopWindow pay point and open the pay window with Mall set.
 */
using UnityEngine;

public class MallFace : MonoBehaviour
{
	public GameObject btn;
	public GameObject[] zhedang;

	void Awake ()
	{
		if (Loading.UUC) {
			btn.SetActive (false);
			for (int i = 0; i < zhedang.Length; i++) {
				zhedang [i].SetActive (true);
			}
		}
	}


	/// <summary>
	/// Ids 1 and 4 set GoldUIPos, the others DiamongUIPos; an unknown id still opens the window
	/// with the last PayPoint.
	/// </summary>
	public void Buy (int id)
	{
		switch (id) {
		case 1:
			PopWindow.PayPoint = 1;
			PopWindow.GoldUIPos = 25;
			break;
		case 2:
			PopWindow.PayPoint = 26;
			PopWindow.DiamongUIPos = 25;
			break;
		case 3:
			PopWindow.PayPoint = 28;
			PopWindow.DiamongUIPos = 25;
			break;
		case 4:
			PopWindow.PayPoint = 2;
			PopWindow.GoldUIPos = 25;
			break;
		case 5:
			PopWindow.PayPoint = 27;
			PopWindow.DiamongUIPos = 25;
			break;
		case 6:
			PopWindow.PayPoint = 29;
			PopWindow.DiamongUIPos = 25;
			break;
		}
		PopWindow.Mall = true;
		UIManager.Self.PopWindow.SetActive (true);
	}

	/// <summary>
	/// Ids 101 to 105 are passed straight through as the pay point; ids outside 101 to 106 do
	/// nothing.
	/// </summary>
	public void Buy1 (int id)
	{
		switch (id) {
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
			Debug.Log ("id" + id);
			PopWindow.PayPoint = id;
			PopWindow.Mall = true;
			UIManager.Self.PopWindow.SetActive (true);
			break;
		case 106:	
			Debug.Log (123);
			// A saved flag of 1 turns the purchase into PayPoint -1 with a notice instead.
			if (PlayerPrefs.GetInt ("周卡") == 1) {
				PopWindow.PayPoint = -1;
				PopWindow.Tips = "您已经是周卡用户！";
			} else
				PopWindow.PayPoint = id;

			PopWindow.Mall = true;
			Debug.Log (456);
			UIManager.Self.PopWindow.SetActive (true);
			break;
		}
	}

	public void Exit ()
	{
		this.gameObject.SetActive (false);

	}

}
