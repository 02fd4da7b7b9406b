/*
 * Behavior-graph action that copies an enemy's configured stats from the EnemyController on Self
 * into blackboard variables so later nodes can read them, finishing in one tick.
 */
using System;
using Unity.Behavior;
using UnityEngine;
using Action = Unity.Behavior.Action;
using Random = UnityEngine.Random;

[Serializable, Unity.Properties.GeneratePropertyBag]
[NodeDescription(name: "GetEnemyStats", story: "Set stat variables of [self]", category: "Action", id: "341b50173d0b54850132669a5b0f3fd7")]
public partial class GetEnemyStatsAction : Action {
    [SerializeReference] public BlackboardVariable<GameObject> Self;
    [SerializeReference] public BlackboardVariable<float> Health;
    [SerializeReference] public BlackboardVariable<float> CooldownTimer;
    [SerializeReference] public BlackboardVariable<float> AggroRange;

    private EnemyController _enemyController;
    protected override Status OnStart() {
        
        _enemyController = Self.Value.GetComponent<EnemyController>();
        if (_enemyController != null) {
            // Health takes maxHealth, not the current health, and CooldownTimer takes attackRate.
            Health.Value = _enemyController.maxHealth;
            CooldownTimer.Value = _enemyController.attackRate;
            AggroRange.Value = _enemyController.aggroDistance;
        }
        
        // Success is returned even when Self has no EnemyController, leaving the blackboard values
        // unchanged.
        return Status.Success;
    }
}
