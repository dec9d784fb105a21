/*
 * Pickup item. While enabled, a non-weapon prop registers in Data.Self.props and expires after 15
 * seconds. A coin homes in on the player once the player comes close. On touch by the player or
 * pet, the prop applies its effect, spawns the effect object from the UI pool, and hides itself.
 * When the player wins, every non-weapon prop flies toward the player.
 */
using UnityEngine;
using DG.Tweening;

public class Prop : MonoBehaviour
{
    public PropType proptype;

    public int weapon;
    public int addDamage;
    public int playtype;

    float distance;

    public bool coinmove;

    float t;

	bool canmove;


    AudioSource audio;

    public GameObject effect;

    void Start()
    {
        
    }

    void Update()
    {
        if (Player.Self && Player.Self._StateEnum == Player.StateEnum.Win && proptype != PropType.Weapon)
        {
            // Zeroing y keeps the facing horizontal. The following forward Translate in local
            // space then moves the prop toward the player.
            Vector3 headVector = Player.Self.ThisTF.position - transform.position;
            headVector.y = 0;
            transform.rotation = Quaternion.LookRotation(headVector);

            transform.Translate(Vector3.forward * 30 * Time.deltaTime);
        }

        if(proptype == PropType.Coin)
        {
            // 分散負載，每10幀檢查1次
            if(Tool.FrameCount % 10 == 0 && Player.Self.gameObject.activeSelf)
            {
                distance = Vector3.Distance(transform.position,Player.Self.ThisTF.position);
                // A coin within 10 units starts homing. The flag stays set until the next OnEnable
                // clears it.
                if(distance < 10)
                {
                    coinmove = true;
                }
            }

            // canmove becomes true only after the spawn bounce finishes, so a coin does not home
            // in mid-bounce.
            if(coinmove && canmove)
            {
                Vector3 headVector = Player.Self.ThisTF.position - transform.position;
                headVector.y = 0;
                transform.rotation = Quaternion.LookRotation(headVector);

                transform.Translate(Vector3.forward * 40 * Time.deltaTime);

            }
        }

        // 物件存在15秒消失
        if(t < 15)
        {
            t += Tool.DeltaTime;
        }
        else
        {
            // Weapons stay until picked up. Other props hide after 15 seconds, counted with
            // Tool.DeltaTime.
            if (proptype != PropType.Weapon)
            {
                this.gameObject.SetActive(false);
            }
        }
    } 

    void OnEnable()
    {
        canmove = false;

        audio =  this.GetComponent<AudioSource>();
        if (proptype != PropType.Weapon)
        {
            // The timer resets on each enable, so a pooled prop gets a fresh 15 seconds.
            Data.Self.props.Add(this);
            t = 0;
        }
        coinmove = false;

        // Rises 4 units in 0.4 s and, with two Yoyo loops, falls back, so the bounce lasts 0.8 s
        // in total.
        transform.DOMove(transform.position + Vector3.up * 4f, 0.4f).SetLoops(2, LoopType.Yoyo).OnComplete(
            delegate ()
            {
				canmove = true;
            }
        );
    }

    void OnDisable()
    {
        for(int i = 0;i < Data.Self.props.Count;i++)
        {
            if(this == Data.Self.props[i])
            {
                Data.Self.props.RemoveAt(i);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("pet"))
        {
            switch (proptype)
            {
                case PropType.Hp:
                    {
                        // Adds a quarter of Player.Self.HP, truncated; e.g. 150 gives 37.
                        Player.Self.AddHp((int)(Player.Self.HP * 0.25f));
                        break;
                    }
                case PropType.Mp:
                    {
                        Player.Self.AddMp((int)(Player.Self.MP * 0.25f));
                        break;
                    }
                case PropType.Coin:
                    {
                        Player.Self.AddCoin(10);
                        break;
                    }
                case PropType.Petfood:
                    {
                        Player.Self.petfoods += 1;
                        break;
                    }
                case PropType.Smallbook:
                    {
                        Player.Self.sbooks += 1;
                        break;
                    }
                case PropType.Bigbook:
                    {
                        Player.Self.bbooks += 1;
                        break;
                    }
                case PropType.Duanzaoshi:
                    {
                        Player.Self.stone += 1;
                        break;
                    }
                case PropType.Zuanshi:
                    {
                        Player.Self.diamond += 1;
                        break;
                    }
                case PropType.ZiseJz:
                    {
                        Player.Self.zisejz += 1;
                        break;
                    }
                case PropType.LanseJz:
                    {
                        Player.Self.bluejz += 1;
                        break;
                    }
                case PropType.JinseJz:
                    {
                        Player.Self.jinsejz += 1;
                        break;
                    }
                case PropType.Weapon:
                    {
                        if(Player.Self.playType == playtype)
                        { 
                            Player.Self.changeweapon(weapon);
                            Player.Self.adddamage(addDamage);
                        }else
                        {
                            // A weapon meant for another play type is ignored: no effect is
                            // spawned and the prop stays active.
                            return;
                        }
                        break;
                    }
            }
            // The effect prefab must be registered by name in the UI pool.
            UIManager.Self.pool.Spawn(effect, transform.position, transform.rotation);
            this.gameObject.SetActive(false);
        }
    }
}
