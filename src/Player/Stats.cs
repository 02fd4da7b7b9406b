/*
 * Player stats that mask effects can target, used as keys into the player's stat table.
 */
using System;

namespace Player
{
    [Serializable]
    public enum Stats
    {
        Health,
        
        MovementSpeed,
        
        MeleeDamage,
        RangedDamage,
        
        MeleeAttackSpeed,
        RangedAttackCooldown,
    }
}
