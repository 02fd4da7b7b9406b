/*
 * Behavior-graph action for the snowman's ranged attack: OnStart starts a volley on the
 * Snowman_EnemyController, and each update steers the NavMeshAgent toward the target while polling
 * the controller's counters until every projectile of the volley has launched.
 */
using System;
using Unity.Behavior;
using UnityEngine;
using UnityEngine.AI;
using Action = Unity.Behavior.Action;

[Serializable, Unity.Properties.GeneratePropertyBag]
[NodeDescription(name: "LaunchSnowball", story: "[Self] launches snowball projectiles at [Target]", category: "Action", id: "6810d90daf12ec3f8b6d161dc5325366")]
public partial class LaunchSnowballAction : Action {
    [SerializeReference] public BlackboardVariable<GameObject> Self;
    [SerializeReference] public BlackboardVariable<GameObject> Target;
    [SerializeReference] public BlackboardVariable<float> RotateSpeed;
    [SerializeReference] public BlackboardVariable<NavMeshAgent> Agent;

    private Snowman_EnemyController _enemyController;
    private float _fireSpeed;
    private float _rotateSpeed;
    private bool _attacked;
    
    protected override Status OnStart() {
        _enemyController = Self.Value.GetComponent<Snowman_EnemyController>();
        _rotateSpeed = _enemyController.rotationSpeed;

        Agent.Value.enabled = true;
        // The agent halts 5 units short of its destination, so the snowman closes in without
        // walking into the target.
        Agent.Value.stoppingDistance = 5;
        _enemyController.StartLaunchSequence();

        return Status.Running;
    }

    protected override Status OnUpdate() {
        if (Target != null && Target.Value != null) {
            Agent.Value.SetDestination(Target.Value.transform.position);
        }
        
        // StartLaunchSequence resets the counter and rerolls the count before the first update, so
        // an earlier volley cannot end this one early.
        if (_enemyController.currentProjectilesLaunched == _enemyController.projectileCount) {
            
            return Status.Success;
        }

        return Status.Running;
    }

    private void LaunchProjectile() {
        _attacked = false;
        _enemyController.StartLaunchSequence();
    }
}
