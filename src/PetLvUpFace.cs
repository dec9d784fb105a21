/*
 * Level-up panel for the pet at the static PetId, which PetInterface.LevelUp sets before
 * activating it. OnEnable reads food, level and exp; UpdateShow turns surplus exp into levels,
 * animates the slider and computes the food needed. ButtLvUp spends food at 300 exp each and saves
 * level, exp and food; Exit refreshes PetInterface and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PetLvUpFace : MonoBehaviour
{

    public Image PetName;
    public Sprite[] PetNameImg;

    public Text Level;
    public Slider ExpValue;
    public Text PetFoodNum;
    int petfood;

    int lv;
    int Exp;
    public static int PetId = 0;

    public GameObject MaxLevelImg;
    int need;
    public Text NeedNum;
    PetData pet = new PetData();


    private void OnEnable()
    {
        pet = Loading.pet[PetId];

        petfood = PlayerPrefs.GetInt("PetFood");

        lv = Loading.ReadLevel(pet.name);
        Exp = Loading.ReadEXP(pet.name);
        UpdateShow();
    }

    //更新升级显示
    void UpdateShow()
    {
        if (lv >= pet.maxlevel)
        {
            MaxLevelImg.SetActive(true);
        }
        else
        {
            MaxLevelImg.SetActive(false);
        }

        // Exp needed at level lv is pet.exp + lv × pet.addexp.
        ExpValue.value = (float)Exp / (pet.exp + lv * pet.addexp);

        // E.g. exp 100, addexp 50, lv 1, Exp 400: needs 150 leaves 250 at lv 2, needs 200 leaves
        // 50 at lv 3. Exp is zeroed on reaching max level.
        while(Exp>=(pet.exp+lv*pet.addexp) && lv < pet.maxlevel)
        {
            Exp -= pet.exp + lv * pet.addexp;
            lv++;
            if (lv >= pet.maxlevel)
            {
                MaxLevelImg.SetActive(true);
                Exp = 0;
            }
            // Killing the previous tween leaves only the last level's completion to set the final
            // ratio.
            ExpValue.DOKill();
            ExpValue.DOValue(1, 0.3f).OnComplete(() => { ExpValue.value = (float)Exp / (pet.exp + lv * pet.addexp); });
        }

        PetName.sprite = PetNameImg[PetId];
        PetFoodNum.text = petfood.ToString();
        Level.text = lv.ToString();

        // Integer division plus one, e.g. lv 2, Exp 100: (3000 − 500 − 100) / 300 + 1 = 9 food,
        // giving 2700 exp.
        need = ((lv + 1) * 1000-500 - Exp) / 300 + 1;
        NeedNum.text = need.ToString();


    }

    public void ButtLvUp()
    {
        // A pet at its top level gains nothing, so no food is spent.
        if (lv >= pet.maxlevel)
        {
            return;
        }
        if(petfood>=need)
        {
            petfood -= need;
            Exp += need * 300;
            UpdateShow();
            // Saved after UpdateShow so stored level and exp include any levels just gained.
            Loading.SaveLevel(pet.name, lv);
            Loading.SaveEXP(pet.name,Exp);
            PlayerPrefs.SetInt("PetFood",petfood);
        }
        else
        {
            Debug.Log("maimaimai");
            // Not enough food: a popup tells the player to fight for more.
            PopWindow.Tips = "宠物口粮不足！进行战斗可获得大量宠物口粮";
            PopWindow.PayPoint = -1;
            UIManager.Self.PopWindow.SetActive(true);
        }
    }

    public void Exit()
    {
        PetInterface.self.UpdateButt(PetId);
        PetInterface.self.UpdateLV();
        this.gameObject.SetActive(false);
    }



}
