/*
 * Sets Data.GameRun to true and deactivates its own object.
 */
using UnityEngine;

public class ClickClose : MonoBehaviour {
		public void Close(){
				Data.GameRun = true;
				gameObject.SetActive (false);
		}
}
