/*
 * Shows four pets' levels and attack, and lets the player pick one pet to inspect and one to play
 * with; the play choice is saved in PlayerPrefs under "PlayPet". OnEnable takes pet data from
 * Loading.pet, fills the labels, restores the saved play pet and shows play buttons for bought
 * pets. DeBlack highlights the inspected pet and calls UpdateButt, which picks the not-owned,
 * max-level or feed control. LevelUp hands the inspected index to PetLvUpFace, whose Exit calls
 * back through the static self to refresh this view.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class PetInterface : MonoBehaviour
{
    public Text[] LVText;
    public Text[] AttackText;
    public Animator[] PetAni;
    public static PetInterface self;

    /// <summary>
    /// Replaced by Loading.pet in OnEnable; every loop here assumes four entries.
    /// </summary>
    PetData[] pet = new PetData[4];
    //选择玩耍
    private int PlayPetId = 0;

    //选择升级/详情
    private int SelectPet;

    public GameObject[] BlackImg;
    //点击升级按钮
    public GameObject BtnFeeding;

    public GameObject MaxLv;
    public GameObject NotGet;
    public GameObject[] BtnPlay;
    public GameObject[] BtnbePlay;
    public Transform[] Pet;

    //记录宠物信息
    private void OnEnable()
    {
        self = this;
        pet = Loading.pet;
        UpdateLV();
        // GetInt returns 0 when the key is missing, so on first run pet 0 is the play pet; a saved
        // negative value only highlights pet 0.
        PlayPetId = PlayerPrefs.GetInt("PlayPet");
        if (PlayerPrefs.GetInt("PlayPet") >= 0)
        {
            Play(PlayPetId);
            DeBlack(PlayPetId);
        }
        else DeBlack(0);

        for (int i = 0; i < 4; i++)
        {
  
            // A play button appears only for a bought pet that is not already the play pet.
            if (Loading.ReadisBuy(pet[i].name)&&PlayPetId!=i)
            {
                BtnPlay[i].SetActive(true);
            }
            else
                BtnPlay[i].SetActive(false);

        }
    }

    private void OnDisable()
    {

    }

    public void DeBlack(int num)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == num)
            {
                BlackImg[i].SetActive(false);

                PetAni[i].Play("1");
            }
            else
            {
                PetAni[i].Play("0");
                BlackImg[i].SetActive(true);
            }
        }
        SelectPet = num;
        UpdateButt(num);
    }

    public void UpdateLV()
    {
        for (int i = 0; i < pet.Length; i++)
        {
            LVText[i].text = Loading.ReadLevel(pet[i].name).ToString();
            // Attack is base plus the per-level bonus times level, e.g. 10 + 2 × 3 = 16.
            AttackText[i].text = (pet[i].attack + pet[i].addattack * Loading.ReadLevel(pet[i].name)).ToString();
        }
    }

    //升级
    public void LevelUp()
    {
        PetLvUpFace.PetId = SelectPet;
        MainUI.self.PetLvUpFace.SetActive(true);
    }

    public void UpdateButt(int num)
    {
        // Checks run in order: not owned first, then at or above max level, otherwise feeding is
        // offered.
        if (!Loading.ReadisBuy(pet[num].name))
        {
            NotGet.SetActive(true);
            BtnFeeding.SetActive(false);
            MaxLv.SetActive(false);
        }else if(Loading.ReadLevel(pet[num].name)>= pet[num].maxlevel)
        {

            NotGet.SetActive(false);
            BtnFeeding.SetActive(false);
            MaxLv.SetActive(true);

        }
        else
        {
            NotGet.SetActive(false);
            BtnFeeding.SetActive(true);
            MaxLv.SetActive(false);

        }
    }

    public void Play(int num)
    {

        for (int i = 0; i < 4; i++)
        {
            if(i==num)
            {
                // Restores the old play pet's buttons before marking the new one; when num equals
                // PlayPetId, as in OnEnable, the later writes win and the pet stays marked.
                if (PlayPetId != -1)
                {
                    BtnPlay[PlayPetId].SetActive(true);
                    BtnbePlay[PlayPetId].SetActive(false);
                }

                BtnPlay[i].SetActive(false);
                BtnbePlay[i].SetActive(true);
            }
        }

        // Saved immediately, so the choice survives a restart.
        PlayPetId = num;
        PlayerPrefs.SetInt("PlayPet",PlayPetId);
    }


    /// <summary>
    /// Marks all four pets bought and refreshes their buttons; the final call restores the
    /// inspected pet's state, since the loop leaves pet 3's.
    /// </summary>
    public void mai()
    {
        for (int i = 0; i < 4; i++)
        {
            Loading.SaveIsBuy(pet[i].name, true);
            UpdateButt(i);
            BtnPlay[i].SetActive(i != PlayPetId);
        }
        UpdateButt(SelectPet);
    }

    public void onDrag(int num)
    {
        // Spins the pet about its own vertical axis by ten degrees per unit of horizontal mouse
        // movement, sign inverted.
        Pet[num].RotateAround(Pet[num].position, Vector3.up, -Input.GetAxis("Mouse X") * 10);
    }
}
