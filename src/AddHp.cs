/*
 * On each enable, heals the player, or the assigned enemy, by 30% of its HP, truncated to an int.
 */
using UnityEngine;

public class AddHp : MonoBehaviour {
   public bool isEnemy;
    public Enemy enemy;
    void OnEnable(){
        if (!isEnemy)
            Player.Self.AddHp((int)(Player.Self.HP*0.3f));
        else
            enemy.AddHp((int)(enemy.HP * 0.3f));
    }
}
