/*
 * Shows one tutorial tip at a time, indexed by Data.guideCount, and keeps it hovering above its
 * guider point in NpcWave. Guidetips switches the active guider point, moves the player to a spawn
 * transform when one is set, and places the tip; Update repeats the placement every frame.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour {

    public static GuideUI self;

    public GameObject[] guideTips;

    private void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        Guidetips(Data.guideCount);
    }

    private void Update()
    {
        if(guideTips[Data.guideCount].activeSelf && Player.Self.playclick != clickEnum.skillPoint)
        {

            // Projects a point one unit above the guider into screen space, then into the UI
            // camera's world space with z set to 0; this is skipped while the click mode is
            // skillPoint.
            Vector3 screenpos = Camera.main.WorldToScreenPoint(NpcWave.npcWave.guiderPoints[Data.guideCount].transform.position + Vector3.up);
            Vector3 worldPos = UIManager.Self.UICamera.ScreenToWorldPoint(screenpos);
            worldPos.z = 0;
            guideTips[Data.guideCount].transform.position = worldPos;
        }
    }

    public void hittip(int tip)
    {
        guideTips[tip].SetActive(false);
    }

    public void Guidetips(int tip)
    {
        if(tip > 0)
        {
            // Only the immediately previous guider point is hidden.
            NpcWave.npcWave.guiderPoints[tip - 1].SetActive(false);
        }

        NpcWave.npcWave.guiderPoints[tip].SetActive(true);
        if (NpcWave.npcWave.guideBithPoint[tip])
        {
            Player.Self.ThisTF.position = NpcWave.npcWave.guideBithPoint[tip].position;
            Player.Self.ThisTF.rotation = NpcWave.npcWave.guideBithPoint[tip].rotation;
        }

        guideTips[tip].SetActive(true);
        if (Player.Self.playclick != clickEnum.skillPoint)
        {
            Vector3 screenpos = Camera.main.WorldToScreenPoint(NpcWave.npcWave.guiderPoints[tip].transform.position + Vector3.up);
            Vector3 worldPos = UIManager.Self.UICamera.ScreenToWorldPoint(screenpos);
            worldPos.z = 0;

            guideTips[tip].transform.position = worldPos;
        }
        NpcWave.npcWave.guiderPoints[tip].SetActive(true);
    }

}
