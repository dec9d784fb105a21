/*
 * Small handlers drive a scripted sequence by pausing the game through Data.GameRun, playing named
 * animator states, and toggling guide arrows, dialogue and UI panels. They also freeze animators
 * by setting their speed to zero. Frozen animators go into a static list shared by every instance,
 * next to the static animastop flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class AnimaControl : MonoBehaviour {

	public Animator anima;


	public GameObject next;
	public GameObject pre;

	/// <summary>
	/// Shared by all instances; blystop and stopanima append without checking, so one animator can
	/// be listed twice.
	/// </summary>
	public static List<Animator> stopAnima=new List<Animator>();
	public static bool animastop;
	public Animator player;
	public GameObject  dis;

	public Animator bly;

	public GameObject parent;

	public GameObject startAnima;

	public Animator blystopanima;

	public Animator[] playanimas;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
	}
	// Update is called once per frame
	void Update () {



	}

	void playstop(){

		Data.GameRun = false;
		FightUI.fighUI.Meizi1.SetActive (true);
		dis.SetActive (false);
	}

	void playRun(){

		Data.GameRun = false;
		// Layer -1 with normalized time 0 restarts Run from its first frame even if it is already
		// playing.
		player.Play ("Run",-1,0);


	}

	void playIdle(){
		player.Play ("Idle",-1,0);
	}

	void playBlySkill(){
		bly.Play ("skill", -1, 0);
	}

	/// <summary>
	/// When a is 0, guideCount advances before indexing, so 2 becomes 3 and guiderPoints[3] shows.
	/// Other values show guideCount+1 without changing the count.
	/// </summary>
	void startGuide(int a){

		//a==0表示3个箭头动画的播放情况
		if (a==0) {
			
            Data.guideCount++;
            Debug.Log(Data.guideCount);
			NpcWave.npcWave.guiderPoints [Data.guideCount].SetActive (true);
		} else {	//非零情况则表示第一或第二个动画的情况 

			NpcWave.npcWave.guiderPoints [Data.guideCount + 1].SetActive (true);  
		}
		Data.GameRun = false;
	}


	void end(){
		parent.SetActive (false);
		startAnima.SetActive (true);

	}

    void blystop()
    {
        blystopanima.speed = 0;
        stopAnima.Add(blystopanima);
    }

	void stopanima(){
        animastop = true;
		anima.speed = 0;
		stopAnima.Add (anima);
	}
		

	void CloseAnima(int a){
		//根据a的值进行对话的播放
		DialogueMG.count = a;
		UIManager.Self.DialogueUI.SetActive (true);
		Data.GameRun = false;
	}

	void nextNotend(){

		DialogueMG.nexPtAfterAnima = true;
	}

	void nextIsend(){

		DialogueMG.nexPtAfterAnima = false;
	}

	void showPlayer(){

		// The id is one-based and the array zero-based, so id 1 selects playanimas[0].
		playanimas [FigureInterface.CurrAtm.id - 1].gameObject.SetActive (true);
	}
	void playdown(){

		playanimas [FigureInterface.CurrAtm.id - 1].Play ("Down", -1, 0);
	}

	//游戏暂停
	void pause(){
		Data.GameRun = false;
		// Hides the arrow one below the current guide count, which is the previous step's arrow.
		NpcWave.npcWave.guiderPoints [Data.guideCount - 1].SetActive(false);
		UIManager.Self.GuideUI.SetActive (false);
		UIManager.Self.Fightui.SetActive (false);
	}

	void gamerunpause(){

		Data.GameRun = false;
	}
	void showanimatest(int a){

		UIManager.Self.animatests [a].SetActive (true);
		// Freezes anima while test panel a is shown, and animastart undoes both two seconds later.
		anima.speed = 0;
		StartCoroutine (animastart (a));
	}

	IEnumerator animastart(int a){
		yield return new WaitForSeconds (2);
		// Restores speed 1, not whatever speed the animator had before.
		anima.speed = 1;
		UIManager.Self.animatests [a].SetActive (false);	
	}
}
