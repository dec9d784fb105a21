/*
 * Plays an intro of animated scenes with typewriter dialogue and hands control to tutorial
 * gameplay between scenes. Update runs S on every active scene each frame. S pauses the scene's
 * Animator while a reached line is printing, and when the clip ends it moves to the next scene or
 * to gameplay. Wave and enemy counts in guide1 then trigger scenes 4 and 5, and the last scene
 * loads UIScene.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// One line of dialogue, triggered once the Animator's normalized time passes time; PauseTime and
/// isPrint are runtime state filled in by Start.
/// </summary>
[Serializable]
public class dialogue
{
    public string str;
    public Text text;
    public float time;     //刷新文本时间
    [NonSerialized]
    public float PauseTime;  //停留的时间  (人物说话时间）
    [NonSerialized]
    public bool isPrint;
}

[Serializable]
public class Scenes
{
    public Animator Anim;
    public GameObject Scene;
    public dialogue[] Dia;
}

public class Guide : MonoBehaviour
{
    public Scenes[] scene;
    float animTime;
    public GameObject S5Canver;
    public GameObject UI;
    public GameObject Scene;
    bool bePlay;
    public GameObject S6Canver;
    /// <summary>
    /// Typewriter effect: clears the Text, then appends one character every 0.05 s.
    /// </summary>
    IEnumerator Print(Text text, char[] c)
    {
        text.text = string.Empty;
        for (int i = 0; i < c.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            text.text += c[i];
        }
    }
    void Start()
    {
        for (int i = 0; i < scene.Length; i++)
        {
            for (int j = 0; j < scene[i].Dia.Length; j++)
            {
                scene[i].Dia[j].isPrint = true;
                // The pause covers the typing time plus one second, so a 20-character line holds
                // the animation for 20 × 0.05 + 1 = 2 s.
                scene[i].Dia[j].PauseTime = scene[i].Dia[j].str.Length * 0.05f + 1;
            }
        }
        bePlay = true;
    }

    void S(int sceneNum)
    {
        animTime = scene[sceneNum].Anim.GetCurrentAnimatorStateInfo(0).normalizedTime;

        for (int i = 0; i < scene[sceneNum].Dia.Length; i++)
        {
            // When several reached lines are checked in one frame, the last one processed decides
            // Anim.speed.
            if (animTime > scene[sceneNum].Dia[i].time)
            {
                if (scene[sceneNum].Dia[i].PauseTime >= 0)
                {
                    scene[sceneNum].Anim.speed = 0;
                    scene[sceneNum].Dia[i].PauseTime -= Time.deltaTime;
                }
                else
                {
                    scene[sceneNum].Anim.speed = 1;
                }

                if (scene[sceneNum].Dia[i].isPrint)
                {
                    scene[sceneNum].Dia[i].text.gameObject.SetActive(true);

                    // The previous line's Text is hidden only when it is a different component, so
                    // lines that share a Text overwrite it in place.
                    if (i >= 1 && scene[sceneNum].Dia[i - 1].text != scene[sceneNum].Dia[i].text)
                    {
                        scene[sceneNum].Dia[i - 1].text.gameObject.SetActive(false);
                    }
                    char[] c = scene[sceneNum].Dia[i].str.ToCharArray();
                    StartCoroutine(Print(scene[sceneNum].Dia[i].text, c));
                    scene[sceneNum].Dia[i].isPrint = false;
                }
            }
        }

        // Scenes 3 and 4 end in gameplay rather than in the next scene; the following scenes are
        // started from Update when waves are cleared.
        if (animTime >= 1)
        {
            if (sceneNum + 1 < scene.Length)
            {
                scene[sceneNum].Scene.SetActive(false);
                if (sceneNum == 3)
                {
                    Scene.SetActive(true);
                    UI.SetActive(true);

                    guide1.iscreat = true;
                }
                else if (sceneNum == 4)
                {
                    UI.SetActive(true);

                    guide1.iscreat = true;
                    Data.GameRun = true;

                }
                else
                {
                    scene[sceneNum + 1].Scene.SetActive(true);
                }
                
            }
            else
            {

                Application.LoadLevel("UIScene");
            }

        }
    }
    void Update()
    {
        for (int i = 0; i < scene.Length; i++)
        {
            if (scene[i].Scene.activeSelf)
            {
                S(i);
            }
        }
        // bePlay turns false here and true in the wave 2 branch, so each branch fires only once.
        if (guide1.curwave == 1 && bePlay)//s2 灵魂碎片捡取
        {
            guide1.iscreat = false;
            if (guide1.curEnemyNum <= 0)
            {

                S5Canver.SetActive(true);
                S(4);
                Data.GameRun = false;
                UI.SetActive(false);
                bePlay = false;
            }
        }
        if (guide1.curwave == 2 && !bePlay)
        {
            guide1.iscreat = false;
            if (guide1.curEnemyNum <= 0)
            {
                StartCoroutine("Delay");

                S(5);
                UI.SetActive(false);
                bePlay = true;
            }
        }
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2f);
        S6Canver.SetActive(true);
    }
}
