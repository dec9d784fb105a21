/*
 * Guide waypoint. While enabled, it points the player at its position. When the player reaches it,
 * it advances the tip counter, shows the next tip and hides itself.
 */
using UnityEngine;

public class GuideTrag : MonoBehaviour
{
    public int curTip;

	void Start ()
    {
        
    }
    void OnEnable()
    {
        Data.GameRun = true;
        Player.Self.playclick = clickEnum.guidePoint;
        Player.Self.guideTargetvector = this.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            // The next tip number is curTip + 1; e.g. curTip 2 shows tip 3.
            Data.guideCount = curTip + 1;
            Player.Self.playclick = clickEnum.none;
            GuideUI.self.Guidetips(Data.guideCount);
            Player.Self.setIdle();
            gameObject.SetActive(false);
        } 
    }
}
