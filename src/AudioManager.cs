/*
 * Plays interface sounds through dedicated AudioSources and swaps announcement clips on this
 * component's own audio source, all gated by the static isPlaySound flag loaded from PlayerPrefs
 * in Awake. Each enabled instance publishes itself in the static self, so other scripts call its
 * methods directly.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
		public static bool isPlaySound;
		public AudioSource general;
		public AudioSource retur;
		public AudioSource leftButt;
		public AudioSource talentSlide;
		public AudioSource beSelect;
		public AudioSource Vip;
		public AudioSource Bgm;
		public AudioSource MPLess;
		public AudioSource StartGame;
	public AudioSource Win;
	public AudioSource Failure;
	public AudioSource HoLvUp;
	public AudioClip nvip1;
		public AudioClip nvip2;
		public AudioClip xianshi1;
		public AudioClip xianshi2;
		public AudioClip chaoji1;
		public AudioClip chaoji2;
		public AudioClip siwang;
		public AudioClip shouchong;
		public AudioClip wuqilibao;

		public static AudioManager self;

		
		public AudioClip guiBGM;
		public AudioClip UIBGM;
		public AudioClip BossBGM;
		public AudioClip[] FightBGM;
		void Awake(){
				// Only the stored string "False" turns sound off; any other value, including an
				// absent key, leaves it on.
				if(PlayerPrefs.GetString("isPlaySound")=="False")
						isPlaySound= false;
				else
						isPlaySound= true;
		}
		void OnEnable(){
				// self is overwritten on every enable, so the most recently enabled instance wins.
				self = this;
		}
		public void General(){
				if(isPlaySound)
						general.Play();
		}
		public void Return(){
				if(isPlaySound)
					retur.Play();
		}
		public void LeftButt(){
				if(isPlaySound)
					leftButt.Play();
		}
		public void TalentSlide(){
				if(isPlaySound)
					talentSlide.Play();
		}
		public void BeSelect(){
				if(isPlaySound)
					beSelect.Play();
		}
		public void VIP(){
				if(isPlaySound)
					Vip.Play();
		}
		public void MpLess(){
				if(isPlaySound)
					MPLess.Play();
		}
		public void StartG(){
		if(isPlaySound)
			StartGame.Play();
	}

	public void WinSound()
	{
		if(isPlaySound)
			Win.Play();
	}

	public void FailureSound()
	{
		if(isPlaySound)
			Failure.Play();
	}

	public void HolLVUPsound()
	{
			if(isPlaySound)
				HoLvUp.Play();
	}
	
	public void Plays(int sid){
		if(isPlaySound){


			// Stopping first makes a new clip cut off the previous one on this shared source; an
			// sid outside 1–9 only stops playback.
			audio.Stop ();
				switch(sid){
				case 1:
						audio.clip = nvip1;
						audio.Play();
						break;
				case 2:
						audio.clip = nvip2;
						audio.Play();
						break;
				case 3:
						audio.clip = xianshi1;
						audio.Play();
						break;
				case 4:
						audio.clip = xianshi2;
						audio.Play();
						break;
				case 5:
						audio.clip = chaoji1;
						audio.Play();
						break;
				case 6:
						audio.clip = chaoji2;
						audio.Play();
						break;
				case 7:
				 		audio.clip = siwang;
						audio.Play();
						break;
				case 8:
					 // With Loading.UUC set, case 8 only logs, so the source stays silent after
					 // the Stop above.
					 if(Loading.UUC)
					 {
						Debug.Log("UUC");
					 }
					 else
					 {
						audio.clip = shouchong;
						audio.Play();
					 }
						break;
				case 9:
						audio.clip = wuqilibao;
						audio.Play();
						break;
				}
		}
	}
	/// <summary>
	/// Not gated by isPlaySound, so it halts the shared source even with sound off.
	/// </summary>
	public void Stops(){
		audio.Stop ();
	}
}
