/*
 * Behavior-graph action for the goose's bite: it fires the bite animation, turns the goose toward
 * its target until the target sits inside a forward cone, then waits for the Bite Attack animator
 * state to play through once before succeeding. The _triggerAttack flag joins the turning phase to
 * the waiting phase and is cleared on success so a later run starts by turning again.
 */
using System;
using Unity.Behavior;
using UnityEngine;
using UnityEngine.AI;
using Action = Unity.Behavior.Action;
using Random = UnityEngine.Random;

[Serializable, Unity.Properties.GeneratePropertyBag]
[NodeDescription(name: "GooseBite", story: "[Self] extends neck to bite [target]", category: "Action", id: "8020891e5d5b25d40646bbe0dd5b04a8")]
public partial class GooseBiteAction : Action {
    [SerializeReference] public BlackboardVariable<GameObject> Self;
    [SerializeReference] public BlackboardVariable<GameObject> Target;
    [SerializeReference] public BlackboardVariable<Animator> AnimatorController;

    private float _facingAngle = 90f;

    private bool _triggerAttack;
    
    protected override Status OnStart()
    {  
        AnimatorController.Value.SetTrigger("BiteAttack");
        AnimatorController.Value.SetBool("IsAttacking", true);
        return Status.Running;
    }

    protected override Status OnUpdate()
    {
        if (Target.Value != null)
        {
            if (!_triggerAttack) {
                if (!IsFacingPlayer()) {
                    Quaternion lookRotation = Quaternion.LookRotation(Target.Value.transform.position - Self.Value.transform.position, Vector3.up);
                    // Slerp by 2 * deltaTime moves a fraction of the remaining angle each frame,
                    // about 3% at 60 fps, so the turn eases out as it nears the target direction.
                    Self.Value.transform.rotation = Quaternion.Slerp(Self.Value.transform.rotation, lookRotation, 2 * Time.deltaTime);
                }
                else {
                    _triggerAttack = true;
                }
            }
        }
        
        if (_triggerAttack)
        {
            if (AnimatorController.Value.GetCurrentAnimatorStateInfo(0).IsName("Bite Attack"))
            {
                float passedTime = AnimatorController.Value.GetCurrentAnimatorStateInfo(0).normalizedTime;

                // normalizedTime counts completed loops of the state, so 1 means the clip has
                // played once.
                if (passedTime >= 1)
                {
                    AnimatorController.Value.SetBool("IsAttacking", false);
                    _triggerAttack = false;
                    return Status.Success;
                }
            }
        }
        
        return Status.Running;
    }

    private bool IsFacingPlayer()
    {
        Vector3 directionToPlayer = (Target.Value.transform.position - Self.Value.transform.position).normalized;
        
        float dotProduct = Vector3.Dot(Self.Value.transform.forward, directionToPlayer);
        
        // With _facingAngle 90 the threshold is cos 45° ≈ 0.707, so the target counts as faced
        // within 45° either side of forward.
        float coneAngleThreshold = Mathf.Cos((_facingAngle * 0.5f) * Mathf.Deg2Rad);
        if (dotProduct >= coneAngleThreshold)
        {
            return true;
        }
        
        return false;
    }

}
