/*
 * Implements a charge-skill area. While active it drags every living enemy within radius
 * horizontally toward its centre. When it is disabled, it releases them with a burst of
 * heavy-attack damage that flings them outward.
 */
using UnityEngine;

public class PlayerChargeSkill : MonoBehaviour
{

    public float radius;
    void Start()
    {

    }

    void Update()
    {
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            if (Vector3.Distance(transform.position, Data.Self._Enemys[i].ThisTF.position) < radius && Data.Self._Enemys[i]._StateEnum != Enemy.StateEnum.Dead)
            {
                Vector3 toCentre = transform.position - Data.Self._Enemys[i].ThisTF.position;
                toCentre.y = 0f;
                // Enemies are pulled at 6 units per second in world space; y was zeroed above so
                // they are not lifted.
                Data.Self._Enemys[i].transform.Translate(toCentre.normalized * 6f * Time.deltaTime, Space.World);
                // The damage tick fires on frames whose count is a multiple of 60, so its interval
                // depends on frame rate. Each tick deals 40% of heavy-attack damage, so 100
                // becomes 40.
                if (Time.frameCount % 60 == 0)
                {
                    Data.Self._Enemys[i].SetReceiveAttack((int)(Player.Self._HeavyAttack.damage * 0.4f), Vector3.zero, EnemyHurtType.normalHurt, 0, false);
                }
            }
        }
    }
    void OnDisable()
    {
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            if (Vector3.Distance(transform.position, Data.Self._Enemys[i].ThisTF.position) < radius && Data.Self._Enemys[i]._StateEnum != Enemy.StateEnum.Dead)
            {
                Vector3 toCentre = transform.position - Data.Self._Enemys[i].ThisTF.position;
                toCentre.y = 0f;
                // The negated centre vector points away from the centre and is scaled to 60 as the
                // knock-back force.
                Data.Self._Enemys[i].SetReceiveAttack(Player.Self._HeavyAttack.damage, -toCentre.normalized * 60f, EnemyHurtType.flyToDown, 0, false);
            }
        }
    }
}
