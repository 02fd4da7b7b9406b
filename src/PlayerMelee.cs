using System.Collections;
using Player;
using UnityEngine;

public class PlayerMelee : MonoBehaviour {

    [SerializeField] private PlayerController _playerController;

    private bool _canAttack = true;
    private float _attackCooldown = 1f;

    public bool _isAttacking;

    /// <summary>
    /// Deals melee damage to a collided enemy while an attack is active, then starts the cooldown.
    /// </summary>
    private void OnTriggerStay(Collider enemyCollider) {
        // Any collider with Base_Health is hit, whatever its name suggests.
        if (!enemyCollider.TryGetComponent(out Base_Health baseHealth)) {
            return;
        }

        // Damage lands on the first enemy the attack touches; clearing _isAttacking stops the same
        // swing from hitting a second target.
        if (_canAttack && _isAttacking) {
            
            baseHealth.DealDamage(_playerController.stats[Stats.MeleeDamage].GetValue());
            StartCoroutine(MeleeCooldown());
            _isAttacking = false;
            _canAttack = false;
        }
    }

    private IEnumerator MeleeCooldown() {
        // Fixed 1 second, counted from the hit rather than from the swing.
        yield return new WaitForSeconds(_attackCooldown);
        _canAttack = true;
    }
}
