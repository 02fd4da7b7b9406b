using System.Collections.Generic;
using Masks;
using UnityEngine;

namespace Player
{
    [RequireComponent(typeof(PlayerController))]
    public class PlayerMaskHolder : MonoBehaviour
    {
        [field: SerializeField] public int ActiveMask { get; set; }
        public int MaskCount => _currentMasks.Count;

        private readonly List<PlayerMask> _currentMasks = new();

        /// <summary>
        /// Returning true tells PlayerHealth that the hit was fully absorbed. Returning false sends
        /// the full damage to health.
        /// </summary>
        public bool TryTakeDamage(int damage, out int remainingDamage)
        {
            remainingDamage = 0;
            return false;
        }

        public void CollectMask(PlayerMask mask)
        {
        }

        public void BreakMask(PlayerMask mask)
        {
        }
    }
}
