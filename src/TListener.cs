/*
 * Runs a step-by-step tutorial overlay. When enabled, it shows the step at the static index num.
 * It can fill a dialogue panel with text and a portrait, and it clones the step's target under
 * itself with a cloned finger pointer. Clicking the clone's Button moves on to the next step or
 * closes the overlay. Other screens set Teach.num before activating this object, and OnDisable
 * resets num to 100. Steps flagged DontShowButton hide the clone and instead close from Update
 * after enough clicks or Escape presses.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TeachStep
{
    /// <summary>
    /// When true, the dialogue panel is filled and shown for this step; the two fields below are
    /// shown in the inspector only in that case.
    /// </summary>
    public bool HaveDia;
    [KV.VisibilityWithBool("HaveDia",true)]
    public string Dial;
    [KV.VisibilityWithBool("HaveDia", true)]
    public Sprite HeadImg;
    /// <summary>
    /// Turns the step from a clickable highlighted control into a passive overlay that closes on
    /// mouse clicks or Escape, handled in Update.
    /// </summary>
    public bool DontShowButton;
    /// <summary>
    /// Template that is cloned as the highlighted target; leaving it null makes the step close the
    /// tutorial right after any dialogue.
    /// </summary>
    public Transform Sth;
}

public class Teach:MonoBehaviour
{   
    public TeachStep[] Step;
    public Transform Finger;
    public static Teach self;
    /// <summary>
    /// Step index used on the next enable; callers assign it before activating the object, and
    /// OnDisable sets it to 100.
    /// </summary>
    public static int num;
    public GameObject Meizi;
    public Image MeiziHead;
    public Text MeiziWords;
    public Image BlackS;
    private Transform trans;
    /// <summary>
    /// Press counter for passive steps; TeachNum resets it to 0, and Update closes the overlay once
    /// it reaches 2.
    /// </summary>
    private int dontShowButton;
    private Transform overlayFinger;
    //====================
    void OnEnable()
    {
        self = this;
        TeachNum(num);
    }
    
    void OnDisable()
    {
        num = 100;
    }
    //====================
    public void TeachNum(int n)
    {
        if (Step[n].HaveDia)
        {
            if (Step[n].HeadImg != null)
            {
                MeiziHead.sprite = Step[n].HeadImg;
            }
            MeiziWords.text = Step[n].Dial;
            Meizi.SetActive(true);
            
        }
        // With no target the overlay deactivates here, so a dialogue-only step ends as soon as it
        // is shown.
        if (Step[n].Sth == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // The clone is created at the template's world position and then parented here, so it sits
        // over the same spot as the original control but inside this overlay.
        trans = Instantiate(Step[n].Sth, Step[n].Sth.position, Quaternion.identity) as Transform;
        trans.SetParent(this.transform);
        trans.localScale = Vector3.one;
        if (trans.GetComponent<Image>())
        {
            trans.GetComponent<Image>().SetNativeSize();
        }
        // A nested Canvas at sorting order 30 or below is raised to 35, for example order 10
        // becomes 35; higher orders are left as they are.
        if (trans.GetComponent<Canvas>() && trans.GetComponent<Canvas>().sortingOrder <= 30)
        {
            trans.GetComponent<Canvas>().sortingOrder = 35;
        }
        trans.gameObject.SetActive(true);
        Transform finger = Instantiate(Finger, Finger.position, Quaternion.identity) as Transform;
        finger.SetParent(trans);
        finger.localScale = Vector3.one;
        finger.localPosition = Vector3.zero;
        // The finger clone is activated only for clickable steps; for passive steps it is copied
        // again below as a free-standing overlay.
        if (!Step[n].DontShowButton)
        {
            finger.gameObject.SetActive(true);
        }
        // The lambda captures n. If num still equals n when the button is clicked, the tutorial
        // closes; otherwise it shows whatever step num now holds, so a caller can chain steps by
        // changing num before the click.
        trans.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(trans.gameObject);
            if (n == num)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                TeachNum(num);
            }
        });
        // For passive steps the cloned target, with its finger child, is hidden, a copy of the
        // finger stays under this object, and the dim layer is turned off.
        if (Step[n].DontShowButton)
        {
            overlayFinger = Instantiate(finger, finger.position, Quaternion.identity) as Transform;
            overlayFinger.SetParent(this.transform);
            overlayFinger.localScale = Vector3.one;
            trans.gameObject.SetActive(false);
            BlackS.gameObject.SetActive(false);
            dontShowButton = 0;
        }
        else
        {
            BlackS.gameObject.SetActive(true);
        }
    }
    //==================================
    void Update()
    {
        if (Step[num].DontShowButton)
        {
            if (Input.GetMouseButtonDown(0) ||Input.GetKeyDown(KeyCode.Escape))
            {
                if (Step[num].HaveDia)
                {
                    // Steps with dialogue need two presses to close, and steps without need one;
                    // for example, the counter goes from 0 to 2 on the first press.
                    dontShowButton+=1;
                }
                else
                {
                    dontShowButton += 2;
                }
                if (dontShowButton >= 2)
                {
                    this.gameObject.SetActive(false);
                    if (overlayFinger.gameObject)
                    {
                        Destroy(overlayFinger.gameObject);
                    }
                    if (trans.gameObject)
                    {
                        Destroy(trans.gameObject);
                    }
                }
            }
        }
    }
}
