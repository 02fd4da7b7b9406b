using Unity.Behavior;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Enemy Controller for controlling stats of an enemy.
/// </summary>
public class EnemyController : Base_Health {
    
    [Header("Base Stats")]

    /// <summary>
    /// The amount of damage the enemy will do to the player
    /// </summary>
    [field: SerializeReference, Tooltip("The base attack damage of the enemy")]
    public int attackDamage;

    /// <summary>
    /// How fast the enemy can attack
    /// </summary>
    [field: SerializeReference, Tooltip("The base attack rate of the enemy")]
    public float attackRate;

    /// <summary>
    /// The distance the player has to approach to trigger enemy behaviour changes
    /// </summary>
    [field: SerializeReference, Tooltip("The distance the player must approach to aggro the enemy")]  
    public float aggroDistance;
}
