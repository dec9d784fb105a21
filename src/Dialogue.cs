/*
 * Shows scripted dialogue with a typewriter effect. Each Dialogue holds a sequence of lines, each
 * line pairing a Text target with its full string. On enable, DialogueMG plays group count,
 * revealing one character every 0.1 s. Clicks in Update first complete a partial line, then hide
 * it and start the next. After the last line it resumes the animators paused in AnimaControl,
 * optionally activates the next guide point, and disables itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Content {
    public Text diaText;
    public string content;
}
[System.Serializable]
public class Dialogue {
    public Content[] conte;
}

public class DialogueMG : MonoBehaviour {

    public Dialogue[] dia;
    public GameObject img;
    /// <summary>
    /// Alternates between 1 and -1: -1 reveals the whole current line and 1 advances to the next
    /// one.
    /// </summary>
    int clickState = 1;
    int CurrNum;
    int Num;
    bool isPlay = false;
    public static DialogueMG self;
    /// <summary>
    /// Selects which dialogue group OnEnable plays, so it has to be set before the object is
    /// enabled.
    /// </summary>
    public static int count = 0;
    public static bool nexPtAfterAnima = false;
    void OnEnable() {
        self = this;
        PrintDia(count);
    }
    public void Printd(int num) {
        img.SetActive(true);
        dia[num].conte[CurrNum].diaText.gameObject.SetActive(true);
        dia[num].conte[CurrNum].diaText.text = string.Empty;
        char[] c = dia[num].conte[CurrNum].content.ToCharArray();
        // Started by name so that StopCoroutine("PrintContent") in Update can cancel it.
        StartCoroutine("PrintContent", c);
    }
    public void PrintDia(int num) {
        CurrNum = 0;
        Num = num;
        Printd(num);
    }
    IEnumerator PrintContent(char[] c) {
        for (int i = 0; i < c.Length; i++) {
            yield return new WaitForSeconds(0.1f);
            dia[Num].conte[CurrNum].diaText.text += c[i];
        }
    }
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // A click on a line that is already complete forces -1, which the negation turns into
            // 1, so it advances. A click on a partial line with state 1 becomes -1, which
            // completes the line.
            if (dia[Num].conte[CurrNum].diaText.text == dia[Num].conte[CurrNum].content) {
                clickState = -1;//点击的时候如果已经是完整的句子
            }
            clickState = -clickState;
            isPlay = true;
        }
        if (isPlay) {
            switch (clickState) {
                case -1:
                StopCoroutine("PrintContent");
                dia[Num].conte[CurrNum].diaText.text = dia[Num].conte[CurrNum].content;
                isPlay = false;
                break;
                case 1:
                StopCoroutine("PrintContent");
                CurrNum++;
                // The finished line's Text is hidden before the next one starts, so only one line
                // shows at a time.
                dia[Num].conte[CurrNum - 1].diaText.gameObject.SetActive(false);
                if (CurrNum < dia[Num].conte.Length) {
                    Printd(Num);
                } else {
                    if (AnimaControl.animastop) {
                        AnimaControl.animastop = false;
                        // Paused animators get speed 1 back and the list is cleared, so they are
                        // not resumed a second time.
                        for (int i = 0; i < AnimaControl.stopAnima.Count; i++) {
                            AnimaControl.stopAnima[i].speed = 1f;
                        }
                        AnimaControl.stopAnima.Clear();
                    }
                    if (nexPtAfterAnima) {
                        // Activates the point after Data.guideCount; for example, guideCount 2
                        // turns on guiderPoints[3].
                        NpcWave.npcWave.guiderPoints[Data.guideCount+1].SetActive(true);
                        gameObject.SetActive(false);
                    } else {
                        gameObject.SetActive(false);
                    }
                }
                isPlay = false;
                break;
            }
        }
    }
}
