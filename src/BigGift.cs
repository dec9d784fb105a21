/*
 * Drives a gift-pack window. On wake it picks the price sprite from Loading flags, on enable it
 * decides which buy buttons show and plays clip 5 through AudioManager, and on disable it stops
 * that audio. BtnBuy either spends diamonds through TopInterface.UseDiamond and, on success, marks
 * four items bought, adds 200 diamonds, hides gift entry points on other screens and logs the
 * charge, or, when Loading.isGenerl is set, opens the pay window.
 */
using UnityEngine;

public class BigGift : MonoBehaviour {
		public static BigGift self;

		public static BigGift Instance {
			get { 
					if(self == null)
					{
						self = new BigGift();
					}
					return self; 
			}
		}
		public GameObject BtnExit;
		public GameObject[] BuyChild;
		public UnityEngine.UI.Image cost;
		public Sprite costSprite;
		public Sprite costSprite20;
		public GameObject heiping;
		public static string oripage;
		
	private void Awake()
	{
		// With neither flag set, the sprite assigned in the inspector stays.
		if(Loading.Xiaomi)
		{
			cost.sprite = costSprite;
			Debug.Log("价格14");
		}
		else if(Loading.UUC)
		{
			cost.sprite = costSprite20;
			Debug.Log("价格20");
		}
	}


	void OnEnable(){
				self = this;
				// With AutoOpenWindow and soundbananer both set, the exit button stays hidden
				// until Update sees the clip near its end.
				if(Loading.AutoOpenWindow)
				{
						if(AldeniaManager.soundbananer)
						{
								BtnExit.SetActive(false);
						}
						if(Loading.UUC)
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
				AudioManager.self.Plays(5);
		}

		void Update(){
				if(Loading.AutoOpenWindow)
					if(AldeniaManager.soundbananer)
				{
					// Exit reappears once this object's audio is within 0.1 s of its clip's end,
					// e.g. from 4.9 s on a 5 s clip.
					if(audio.time >= audio.clip.length-0.1f)
					{
						BtnExit.SetActive(true);
					}
				}

		}
		public void Exit(){
				this.gameObject.SetActive (false);
		}

		public void BtnBuy(){
				GetWindow.isPlay = 2;
		// The page-jump log is sent on every press, before the purchase outcome is known.
		PageLog params0 = new PageLog();
		params0.type = 2;
		params0.OriPage = oripage;
		params0.GoalPage = "购买按键";
		params0.remark = string.Empty;
		Logment.self.setPageGoto(params0);
		if(!Loading.isGenerl)
			{
			Debug.Log("超级礼包");
						// If UseDiamond returns false, nothing is granted and the method returns
						// without opening the pay window.
						if(TopInterface.Instance.UseDiamond(1500,156,-9999,40,"1_156_0_0_"+FigureInterface.AtmLevel+"_-9999"))
						{
								Loading.SaveIsBuy("泰罗",true);
								Loading.SaveIsBuy("赛罗",true);
								Loading.SaveIsBuy("银河",true);
								Loading.SaveIsBuy("艾克斯",true);
								if(FigureInterface.self!=null)
								{			
										FigureInterface.self.ButtLevelup.SetActive(true);
										FigureInterface.self.ButtBuy.SetActive(false);
										FigureInterface.self.BtnStartGame.SetActive(true);
										for(int i=0;i<FigureInterface.self.Rmb.Length;i++)
											FigureInterface.self.Rmb[i].SetActive(false);
										// Rmb is indexed by atm.id-1, so with id 3 only Rmb[2]
										// stays shown after all are hidden.
										FigureInterface.self.Rmb[FigureInterface.atm.id-1].SetActive(true);
								}
								if(WeaponInterface.self != null)
								{
										WeaponInterface.self.UpdateBtn();
								}
								
								PlayerPrefs.SetInt("Diamond",PlayerPrefs.GetInt("Diamond")+200);
								AudioManager.self.Plays(6);
								PlayerPrefs.SetString("SuperGift","true");
								if(TopInterface.self != null)
								{
										TopInterface.self.UpdateDiamond();
										TopInterface.self.supergift0.SetActive(false);
										TopInterface.self.supergift1.SetActive(false);
								}
								if(FailUI.self != null)
								{
										FailUI.self.supgift.SetActive(false);
								}
								if(Cover.self != null)
								{
										Cover.self.SuperG.SetActive(false);
								}
								Exit();
								GetWindow.select = 49;
								UIManager.Self.GetWindow.SetActive(true);
								
								ChargeLog param = new ChargeLog();
								param.chargeCnt = 30;
								param.sdkId = 36;
								// Only these two origin pages set uiPos; any other oripage leaves
								// it untouched here.
								switch(oripage)
								{
								case "封面界面": param.uiPos = 1;break;//"封面界面";
								case "人物界面": param.uiPos = 5;break;//"人物界面";
								}
								param.capterLevel = -9999;
								param.consumeItem = "1_156_0_0_"+FigureInterface.AtmLevel.ToString()+"_-9999";
								// Sums two stored counters, e.g. PassPoint 12 and 进过关卡 3 give 15.
								param.capterMaxLevel = PlayerPrefs.GetInt("PassPoint") + PlayerPrefs.GetInt("进过关卡");//已经打通的最大关卡数
									
								Logment.self.setCharge(param);
						}
						return;
				}
				// Reached only when Loading.isGenerl is set.
				PopWindow.PayPoint = 36;//购买界面
					UIManager.Self.PopWindow.SetActive(true);
				
		}
		void OnDisable(){
				// This stops AudioManager's shared source and disables DoSth, which must exist on
				// this object.
				AudioManager.self.Stops();
				GetComponent<DoSth>().enabled = false;
		}

		void Start () {
						
				}
}
