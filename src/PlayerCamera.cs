/*
 * Runs a cut-in camera that tracks FollowTargetTF while its layer-0 animation plays. Enabling it
 * hides the main camera, and also sets timeScale to 0 when willPause is false. When the clip
 * reaches normalized time 1, it sets timeScale back to 1, shows the main camera and disables
 * itself.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private Animator ThisAnim;
    private Transform ThisTF;
    public Transform FollowTargetTF;
    public bool willPause;
    void Awake()
    {
        ThisAnim = GetComponent<Animator>();
        ThisTF = transform;
    }

    void OnEnable()
    {
        if(!willPause)
            Time.timeScale = 0;
        CameraFollow.follow.mainCamera.SetActive(false);
    }
    void OnDisable()
    {
        
    }
	// Use this for initialization
	void Start () 
    {
	
	}

    private AnimatorStateInfo CurAnimatorStateInfo;
    void Update()
    {
        ThisTF.position = FollowTargetTF.position;

        CurAnimatorStateInfo = ThisAnim.GetCurrentAnimatorStateInfo(0);
        if (CurAnimatorStateInfo.normalizedTime >= 1f)
        {
            Time.timeScale = 1;
            CameraFollow.follow.mainCamera.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
