/*
 * Shows a simpler tutorial overlay: on enable it clones step[num].Sth under itself, moves the
 * single Finger onto the clone, and closes when the clone is clicked. Unlike Teach, it reparents
 * the Finger instead of copying it. DetachChildren runs before Destroy so the Finger is not
 * destroyed along with the clone.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Steps
{
    public Transform Sth;
}

public class UITeach:MonoBehaviour
{
    public Transform Finger;
    public Steps[] step;
    public static UITeach self;
    public static int num;
    //====================
    void OnEnable()
    {
        self = this;
        TeachNum(num);
    }
    //====================
   public void TeachNum(int num)
    {
        Transform trans = Instantiate(step[num].Sth, step[num].Sth.position, Quaternion.identity) as Transform;
        trans.SetParent(this.transform);
        trans.localScale = Vector3.one;
        trans.GetComponent<Image>().SetNativeSize();
        Finger.SetParent(trans);
        Finger.localScale = Vector3.one;
        Finger.localPosition = Vector3.zero;
        trans.GetComponent<Button>().onClick.AddListener(() =>
        {
            
            this.gameObject.SetActive(false);
            trans.DetachChildren();
            Destroy( trans.gameObject);
            
        });
        
    }

}
