/*
 * Runs a timed cycle over a DoSth component: after DelayT it enables that component, which starts
 * its tweens, then it pauses them after PlayT seconds and resumes them after PauseT seconds, over
 * and over. The Pause and Play coroutines start each other by name, so the cycle repeats until a
 * negative PlayT or PauseT ends it.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DoSthCtrl : MonoBehaviour {

    /// <summary>
    /// 延时播放
    /// </summary>
    public float DelayT;

    /// <summary>
    /// 暂停
    /// </summary>
    public float PauseT; 

    /// <summary>
    ///  播放
    /// </summary>
    public float PlayT;

    /// <summary>
    /// 引用要控制的类
    /// </summary>
    public DoSth scripts;
 

    void OnEnable() { 
        StartCoroutine ("Begin");

         
        Begin ();
    }

    IEnumerator Begin()
    {
        
        yield return new WaitForSeconds (DelayT);


        scripts.enabled = true;

       
       StartCoroutine ("Pause");

    }

    IEnumerator Pause()
    {
        
        yield return new WaitForSeconds (PlayT);
        // The wait comes before this check, and a negative PlayT ends the cycle here without
        // pausing. The Image that gets paused is looked up on this object, not on the DoSth
        // object.
        if (PlayT >= 0)
        {
            scripts.transform.DOPause();

            if (transform.GetComponent<Image>())
            {
                transform.GetComponent<Image>().DOPause();
            }
            // While paused, the target is shown at zero rotation and unit scale.
            scripts.transform.localEulerAngles = Vector3.zero;
            scripts.transform.localScale = Vector3.one;

            StartCoroutine ("Play");
        }
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds (PauseT);

        if (PauseT >= 0)
        {
            scripts.transform.DOPlay ();

            if (transform.GetComponent<Image> ())
            {
                transform.GetComponent<Image> ().DOPlay ();
            }

            StartCoroutine ("Pause");
        }
    }

}
