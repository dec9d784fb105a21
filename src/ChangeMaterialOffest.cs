using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour {
		public float x ;
		public float y ;
		Renderer thisRenderer;
		public bool isIgnoreTimeScale;
		Vector2 V2 = Vector2.zero;
		void Awake () {
				thisRenderer = GetComponent<Renderer>();
		}
		void Update () {
				// The offset keeps growing by x and y per second, in unscaled time when isIgnoreTimeScale is set.
				float dt = isIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				V2 = new Vector2(V2.x +x * dt,V2.y+y*dt);
				// Reading material makes a per-renderer material instance.
				thisRenderer.material.mainTextureOffset = V2;
		}
}
