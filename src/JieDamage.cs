/*
 * After delay seconds, deals the player's current skill damage to every enemy and battery whose
 * distance is below distance. Each target is knocked along the direction from the player to that
 * target, scaled by the skill's Force.
 */
using UnityEngine;

public class JieDamage : MonoBehaviour {

    public float delay;
    public float distance;

    void OnEnable() {
        // Invoke looks the method up by its name string, so renaming dodamage stops the damage
        // without any compile error.
        Invoke("dodamage", delay);
    }

    void dodamage()
    {
        Enemy enemy;
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            enemy = Data.Self._Enemys[i];
            // The comparison is strict, so a target exactly at distance is not hit.
            if (enemy.distance < distance)
            {
                Vector3 ddir = enemy.ThisTF.position - Player.Self.ThisTF.position;
                enemy.SetReceiveAttack(Player.Self._playSkill[Player.Self.CurSkillI].damage, ddir.normalized * Player.Self._playSkill[Player.Self.CurSkillI].Force, Player.Self._playSkill[Player.Self.CurSkillI].enemyHurtType, 0,false);
            }
        }
        for (int i = 0; i < Data.Self._Batterys.Count; i++)
        {
            enemy = Data.Self._Batterys[i];
            if (enemy.distance < distance)
            {
                Vector3 ddir = enemy.ThisTF.position - Player.Self.ThisTF.position;
                enemy.SetReceiveAttack(Player.Self._playSkill[Player.Self.CurSkillI].damage, ddir.normalized * Player.Self._playSkill[Player.Self.CurSkillI].Force, Player.Self._playSkill[Player.Self.CurSkillI].enemyHurtType, 0, false);
            }
        }
    }
}
