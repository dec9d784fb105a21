/*
 * Enum with two values, Player and Enemy, used as a bullet's type.
 */
using UnityEngine;

public enum BulletType
{
    Player,
    Enemy,
}
