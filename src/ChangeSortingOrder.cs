/*
 * Applies WantLayer as the renderer's sortingOrder each time the object is enabled.
 */
using UnityEngine;

/**
 * 改变一个GameObject的sorting
 * */
public class ChangeSortingOrder : MonoBehaviour {
		public int WantLayer;

		void OnEnable(){
				//如果存在renderer  就改变sortingOrder
				if(gameObject.renderer){
						gameObject.renderer.sortingOrder = WantLayer;
				}
		}

}
