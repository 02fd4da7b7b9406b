/*
 * Sends damage to the player's masks first. Only when the active mask does not absorb all of it is
 * health reduced and the damage animation triggered; at zero or below, the game scene is reloaded
 * through the GameManager.
 */
using UnityEngine;

namespace Player
{
    [RequireComponent(typeof(PlayerController), typeof(PlayerMaskHolder))]
    public class PlayerHealth : MonoBehaviour
    {
        public int playerHealth = 1;

        private PlayerController _player;
        /// <summary>
        /// Hashed once so the trigger is not looked up by its string on every hit.
        /// </summary>
        private static readonly int DamageAnim = Animator.StringToHash("TakeDamage");
        private PlayerMaskHolder _playerMaskHolder;

        private void Awake()
        {
            _player = GetComponent<PlayerController>();
            _playerMaskHolder = GetComponent<PlayerMaskHolder>();
        }

        public void TakeDamage(int damagePoints)
        {
            if (_playerMaskHolder.TryTakeDamage(damagePoints, out int remainingDamage)) return;

            playerHealth -= damagePoints;
            _player.animator.SetTrigger(DamageAnim);
            if (playerHealth <= 0) Die();
        }

        public void Die()
        {
            Debug.Log("Dead");
            GameManager.Instance.LoadGameScene();
        }
    }
}
