/*
 * Shows a sequence of reward popups chosen by the static select value. OnEnable turns select into
 * a list of GetS indices through SetN and activates the first one. Each Click hides the current
 * popup and shows the next. When the list runs out the window closes, and on the sixth play, with
 * the figure screen open, it launches tutorial step 16 once. Callers must set select before
 * enabling the window, because it is read only then.
 */
using UnityEngine;

public class GetWindow : MonoBehaviour
{

    /// <summary>
    /// Popup objects addressed by the indices SetN returns. The largest index used is 66, so the
    /// array must be at least that long.
    /// </summary>
    public GameObject[] GetS;
    /// <summary>
    /// Reward code set by the caller; it is read only in OnEnable, so changing it while the window
    /// is open has no effect.
    /// </summary>
    public static int select;
    /// <summary>
    /// Position of the next popup to show in n; the popup currently visible is n[i - 1].
    /// </summary>
    int i;
    /// <summary>
    /// Popup indices for the current select, in display order.
    /// </summary>
    int[] n;

    public AudioClip getVip;
    public AudioClip getSuG;
    public AudioClip getFB;
    public static int isPlay;

    private void OnEnable()
    {
        // Resetting i matters because the window object is reused; a stale value would skip or
        // repeat popups.
        i = 0;
        n = SetN(select);
         // The default {-1} from SetN means select matched no case, so nothing is shown.
         if (n[0] >=0)
        {
            GetS[n[i++]].SetActive(true);
        }
     }
    /// <summary>
    /// Hides the visible popup, then either shows the next one or closes. Example for select 19, n
    /// = {4,9,14,15,16}: enabling shows 4 with i = 1, four clicks show 9, 14, 15 and 16, and the
    /// fifth click, with i = 5, hides 16 and closes.
    /// </summary>
    public void Click()
    {
        
        GetS[n[i-1]].SetActive(false);
        if (i>= n.Length)
        {

            this.gameObject.SetActive(false);
            // The tutorial hook fires only when PlayTimes is exactly 6, the figure screen is
            // active and pass16 is still 0. Setting pass16 to 1 keeps it from firing again.
            if (PlayerPrefs.GetInt("PlayTimes") == 6)
            {
                if (MainUI.self.FigureFace.activeSelf && PlayerPrefs.GetInt("pass16") == 0)
                {
                    // Teach.num picks the step before the Teach object is enabled, so it must be
                    // set first.
                    Teach.num = 16;
                    UIManager.Self.Teach.SetActive(true);
                    PlayerPrefs.SetInt("pass16", 1);
                }
            }
        }
        else
        {
            GetS[n[i++]].SetActive(true);

        }
    }
    /// <summary>
    /// Maps a select code to popup indices. Codes with no case, including 0 and anything above 74,
    /// keep the default {-1}. Several codes share targets: 38 and 40 both give {42, 45}, and 44 and
    /// 69 both give {49}.
    /// </summary>
    int[] SetN(int select)
    {
        int[] n=new int[] { -1};
        switch (select)
        {
            // Codes 1 to 18 each map to the single popup select - 1.
            case 1:
                {
                    n = new int[1] { 0 };

                }
                break;
            case 2:
                {
                    n = new int[1] { 1 };

                }
                break;
            case 3:
                {
                    n = new int[1] { 2 };

                }
                break;
            case 4:
                {
                    n = new int[1] { 3 };

                }
                break;
            case 5:
                {
                    n = new int[1] { 4 };

                }
                break;
            case 6:
                {
                    n = new int[1] { 5 };

                }
                break;
            case 7:
                {
                    n = new int[1] { 6 };

                }
                break;
            case 8:
                {
                    n = new int[1] { 7 };

                }
                break;
            case 9:
                {
                    n = new int[1] { 8 };

                }
                break;
            case 10:
                {
                    n = new int[1] { 9 };

                }
                break;
            case 11:
                {
                    n = new int[1] { 10 };

                }
                break;
            case 12:
                {
                    n = new int[1] { 11 };

                }
                break;
            case 13:
                {
                    n = new int[1] { 12 };

                }
                break;
            case 14:
                {
                    n = new int[1] { 13 };

                }
                break;
            case 15:
                {
                    n = new int[1] { 14 };

                }
                break;
            case 16:
                {
                    n = new int[1] { 15 };

                }
                break;
            case 17:
                {
                    n = new int[1] { 16 };

                }
                break;
            case 18:
                {
                    n = new int[1] { 17 };

                }
                break;
            // Codes 19 and 20 show several popups in a row. Code 19 repeats 4, 9, 14, 15 and 16,
            // the single popups of codes 5, 10, 15, 16 and 17.
            case 19:
                {
                    n = new int[5] {4,9,14,15,16 };

                }
                break;
            case 20:
                {
                    n = new int[3] { 10,18,19 };

                }
                break;
            // Codes 21 to 24 map to the same index number; code 25 maps to 20, which no code from
            // 1 to 18 reaches.
            case 21:
                {
                    n = new int[1] { 21 };

                }
                break;
            case 22:
                {
                    n = new int[1] { 22 };

                }
                break;
            case 23:
                {
                    n = new int[1] { 23 };

                }
                break;
            case 24:
                {
                    n = new int[1] { 24 };

                }
                break;
            case 25:
                {
                    n = new int[1] { 20 };

                }
                break;
            case 26:
                {
                    n = new int[2] { 25, 26 };

                }
                break;
            // Codes 27 to 29 show three popups each, stepping by 3: code 27 gives 27, 30, 33, and
            // each later code shifts all three by one.
            case 27:
                {
                    n = new int[3] { 27, 30, 33 };

                }
                break;
            case 28:
                {
                    n = new int[3] { 28,31,34 };

                }
                break;
            case 29:
                {
                    n = new int[3] { 29, 32, 35 };

                }
                break;
            case 30:
                {
                    n = new int[1] { 36 };

                }
                break;
            case 31:
                {
                    n = new int[1] { 37 };

                }
                break;
            case 32:
                {
                    n = new int[1] { 38 };

                }
                break;
            case 33:
                {
                    n = new int[1] { 39 };

                }
                break;
            // Codes 34 to 41 reuse earlier popups in pairs or triples, so the same GetS object can
            // appear under several codes.
            case 34:
                {
                    n = new int[3] { 37, 40, 44 };

                }
                break;
            case 35:
                {
                    n = new int[3] { 38, 39, 45 };

                }
                break;
            case 36:
                {
                    n = new int[2] { 40, 44 };

                }
                break;
            case 37:
                {
                    n = new int[2] { 42, 46 };

                }
                break;
            case 38:
                {
                    n = new int[2] { 42, 45 };

                }
                break;
            case 39:
                {
                    n = new int[2] { 42, 47 };

                }
                break;
            case 40:
                {
                    n = new int[2] { 42, 45 };

                }
                break;
            case 41:
                {
                    n = new int[2] { 43, 48 };

                }
                break;
            case 42:
                {
                    n = new int[1] { 51 };

                }
                break;
            case 43:
                {
                    n = new int[1] { 52 };

                }
                break;
            case 44:
                {
                    n = new int[1] { 49 };

                }
                break;
            case 45:
                {
                    n = new int[1] { 50 };

                }
                break;
            case 46:
                {
                    n = new int[3] { 53, 54, 55 };

                }
                break;
            case 47:
                {
                    n = new int[3] { 56, 57, 58 };

                }
                break;
            // Code 48 combines the single popups of codes 5, 10, 15, 44 and 45. Code 49 combines
            // those of codes 16, 17, 42 and 43.
            case 48:
                {
                    n = new int[5] { 4, 9, 14, 49, 50};

                }
                break;
            case 49:
                {
                    n = new int[4] { 15, 16, 51, 52 };

                }
                break;
            // Codes 50 to 64 map to select - 50, the same popups as codes 1 to 15.
            case 50:
                {
                    n = new int[1] { 0 };

                }
                break;
            case 51:
                {
                    n = new int[1] { 1 };

                }
                break;
            case 52:
                {
                    n = new int[1] { 2 };

                }
                break;
            case 53:
                {
                    n = new int[1] { 3 };

                }
                break;
            case 54:
                {
                    n = new int[1] { 4 };

                }
                break;
            case 55:
                {
                    n = new int[1] { 5 };

                }
                break;
            case 56:
                {
                    n = new int[1] { 6 };

                }
                break;
            case 57:
                {
                    n = new int[1] { 7 };

                }
                break;
            case 58:
                {
                    n = new int[1] { 8 };

                }
                break;
            case 59:
                {
                    n = new int[1] { 9 };

                }
                break;
            case 60:
                {
                    n = new int[1] { 10 };

                }
                break;
            case 61:
                {
                    n = new int[1] { 11 };

                }
                break;
            case 62:
                {
                    n = new int[1] { 12 };

                }
                break;
            case 63:
                {
                    n = new int[1] { 13 };

                }
                break;
            case 64:
                {
                    n = new int[1] { 14 };

                }
                break;
            // Codes 65 to 68 map to 59 to 62, and codes 70 to 73 map to 63 to 66. Codes 69 and 74
            // give 49 and 50, the popups of codes 44 and 45.
            case 65:
                {
                    n = new int[1] { 59 };

                }
                break;
            case 66:
                {
                    n = new int[1] { 60 };

                }
                break;
            case 67:
                {
                    n = new int[1] { 61 };

                }
                break;
            case 68:
                {
                    n = new int[1] { 62 };

                }
                break;
            case 69:
                {
                    n = new int[1] { 49 };

                }
                break;
            case 70:
                {
                    n = new int[1] { 63 };

                }
                break;
            case 71:
                {
                    n = new int[1] { 64 };

                }
                break;
            case 72:
                {
                    n = new int[1] { 65 };

                }
                break;
            case 73:
                {
                    n = new int[1] { 66 };

                }
                break;
            case 74:
                {
                    n = new int[1] { 50 };

                }
                break;

        }
        // A new array is built on each call, so no list is shared between openings.
        return n;
    }
}
