/*
 * Runs the first-purchase offer panel. Awake and OnEnable choose the price sprites and which buy
 * and exit controls to show, based on Loading flags and the stored "isShouchong" value. Buy either
 * spends diamonds through TopInterface and grants a fixed bundle, refreshing whichever other
 * panels currently exist, or opens the pay window instead. In auto-open mode with soundbananer
 * set, the exit button stays hidden until the panel's audio clip nearly ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBInterface : MonoBehaviour
{
    public Transform ButtBuy;

    public GameObject BtnExit;

    public GameObject[] BuyChild;

    public Image cost;
    public Image cost1;
    public Sprite costSprite;
    public Sprite costSprite1;
    void Awake()
    {
        if (Loading.UUC)
        {
            cost.sprite = costSprite;
            cost1.sprite = costSprite1;
            Debug.Log("价格2");
        }
    }

    void OnEnable()
    {
        AudioManager.self.Plays(8);

        // Once the purchase is recorded, the buy button stays hidden on later openings.
        if(PlayerPrefs.GetString("isShouchong") == "true")
            ButtBuy.gameObject.SetActive(false);
        else
            ButtBuy.gameObject.SetActive(true);

        if (Loading.AutoOpenWindow)
        {
            if (AldeniaManager.soundbananer)
                BtnExit.SetActive(false);

            // The BuyChild items show only on auto-opened panels, and only when UUC is off.
            if (Loading.UUC)           //关
            {
                BuyChild[0].SetActive(false);
                BuyChild[1].SetActive(false);
            }
            else
            {
                BuyChild[0].SetActive(true);
                BuyChild[1].SetActive(true);
            }
        }
        else
        {
            BuyChild[0].SetActive(false);
            BuyChild[1].SetActive(false);
        }
    }

    public void Buy()
    {

        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "首充界面";
        log.GoalPage = "购买按键";
        log.remark = string.Empty;
        Logment.self.setPageGoto(log);
        
        GetWindow.isPlay = 3;
        if (!Loading.isGenerl)
        {
            Debug.Log("首冲");

            // The bundle is granted only when UseDiamond reports success; on failure nothing else
            // changes.
            if(TopInterface.self.UseDiamond(5,70,-9999,9,"1_70_0_0_" + FigureInterface.AtmLevel.ToString()+ "_-9999"))
            {
            PlayerPrefs.SetInt("SmallBook", PlayerPrefs.GetInt("SmallBook") + 5);
            PlayerPrefs.SetInt("WeaponStone", PlayerPrefs.GetInt("WeaponStone") + 5);
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 10000);
            Loading.SaveIsBuy("能量双刃", true);
            PlayerPrefs.SetString("isShouchong", "true");
            AudioManager.self.Plays(4);

            // Each panel's static self is null-checked so that only panels that currently exist
            // get refreshed.
            if (TopInterface.self != null) { TopInterface.self.UpdateGold(); TopInterface.self.FB.SetActive(false); }
            if (WeaponLvUpFace.self != null) WeaponLvUpFace.self.UpdateWStone();
            if (LvUpInterface.self != null) LvUpInterface.self.UpdateBook();
            if (SettingInterface.self != null) SettingInterface.self.shouchong.SetActive(false);
            if (FigureInterface.self != null)
            {
                FigureInterface.self.ShowWRedP();
                // The level-up red dot follows whether any books are stored after the grant.
                if (PlayerPrefs.GetInt("SmallBook") > 0 || PlayerPrefs.GetInt("BigBook") > 0) FigureInterface.self.LVRedP.SetActive(true);
                else FigureInterface.self.LVRedP.SetActive(false);
            }
            if (WeaponInterface.self != null) WeaponInterface.self.UpdateBtn();
            UIManager.Self.FBPanel.SetActive(false);
            GetWindow.select =20;
            UIManager.Self.GetWindow.SetActive(true);
            }
        }
        else
        {
            PopWindow.PayPoint = 19;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }

    public void Exit()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Loading.AutoOpenWindow)
        {
            // Shows the exit button once playback is within 0.1 seconds of the clip's end, where
            // audio is this object's AudioSource.
            if (AldeniaManager.soundbananer && audio.time >= audio.clip.length - 0.1f)
            {
                BtnExit.SetActive(true);
            }
        }
    }
    void OnDisable()
    {
        // Stops the sound that OnEnable started through AudioManager when the panel closes.
        AudioManager.self.Stops();
    }
}
