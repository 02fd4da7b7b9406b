/*
 * Behavior-graph action that flips the enabled state of the capsule collider in the Collider
 * blackboard variable and finishes in one tick; Self appears in the story text only.
 */
using System;
using Unity.Behavior;
using Unity.Properties;
using UnityEngine;
using Action = Unity.Behavior.Action;
using Random = UnityEngine.Random;

[Serializable, GeneratePropertyBag]
[NodeDescription(name: "DisableCollision", story: "Disable [collider] of [self]", category: "Action", id: "a6b2e526ef6ea46555120be6dd03521c")]
public partial class DisableCollisionAction : Action {
    [SerializeReference] public BlackboardVariable<CapsuleCollider> Collider;
    [SerializeReference] public BlackboardVariable<GameObject> Self;

    protected override Status OnStart() {
        
        // Run twice, the node restores the collider's original state.
        if (Collider.Value.enabled) {
            Collider.Value.enabled = false;
        }
        else {
            Collider.Value.enabled = true;
        }
        
        return Status.Success;
    }
}
