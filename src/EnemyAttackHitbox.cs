/*
 * Trigger hitbox that applies its owning enemy's attackDamage to any player health component it
 * touches; the spawner assigns the owner after instantiation.
 */
using Player;
using UnityEngine;

public class EnemyAttackHitbox : MonoBehaviour {
    
    public EnemyController _enemyController;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.TryGetComponent(out PlayerHealth playerHealth)) {
            playerHealth.TakeDamage(_enemyController.attackDamage);
            Debug.Log("Player took damage" + _enemyController.attackDamage.ToString());
        }
    }
}
