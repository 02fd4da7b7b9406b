/*
 * Builds the player's stat table in Awake, one PlayerStat per entry of the serialized base stats,
 * with that entry's base value. A duplicate entry for a stat overwrites the earlier one, so the
 * last one wins. Each frame the left mouse button goes down, the assigned PlayerMelee is flagged
 * as attacking.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public class PlayerController : MonoBehaviour
    {
        public Animator animator;
        public Dictionary<Stats, PlayerStat> stats = new();

        [SerializeField] private List<StatValue> _baseStats = new();
        [SerializeField] private PlayerMelee _playerMelee;

        /// <summary>
        /// A stat left out of the base stats is one the player lacks.
        /// </summary>
        private void Awake()
        {
            foreach (StatValue baseStat in _baseStats)
            {
                stats[baseStat.stat] = new PlayerStat { baseValue = baseStat.value };
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                _playerMelee._isAttacking = true;
            }
        }
    }
}
