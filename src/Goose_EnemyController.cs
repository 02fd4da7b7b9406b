using Unity.Behavior;
using UnityEngine;

public class Goose_EnemyController : EnemyController {
    /// <summary>
    /// The default behaviours of the goose.
    /// </summary>
    [BlackboardEnum]
    public enum GooseEnemyBehaviours { Idle, Patrol, Approach, Attack, Cooldown, Death }

}
