/*
 * Behavior-graph action that writes a random integer into RolledPercent for later branching nodes
 * and succeeds in the same tick.
 */
using System;
using Unity.Behavior;
using UnityEngine;
using Action = Unity.Behavior.Action;
using Random = UnityEngine.Random;

[Serializable, Unity.Properties.GeneratePropertyBag]
[NodeDescription(name: "RollRandomNumber", story: "Rolls a random number to determine next action", category: "Action", id: "2809963fb49faf46530bd0a81518e1e8")]
public partial class RollRandomNumberAction : Action {
    [SerializeReference] public BlackboardVariable<int> MinNumber;
    [SerializeReference] public BlackboardVariable<int> MaxNumber;
    [SerializeReference] public BlackboardVariable<int> RolledPercent;

    protected override Status OnStart() {
        // The integer overload excludes the maximum: with 0 and 100 the result is 0 through 99.
        RolledPercent.Value = Random.Range(MinNumber.Value, MaxNumber.Value);
        
        return Status.Success;
    }
}
