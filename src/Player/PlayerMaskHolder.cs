/*
 * Keeps collected masks in pickup order, with ActiveMask indexing the one that takes hits.
 * Collecting a mask makes it active, and breaking one falls back to the last mask left.
 */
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

        public bool TryTakeDamage(int damage, out int remainingDamage)
        {
            remainingDamage = damage;
            if (MaskCount == 0) return false;

            PlayerMask mask = _currentMasks[ActiveMask];
            int absorbed = Mathf.Min(damage, mask.durability);
            mask.durability -= absorbed;
            remainingDamage -= absorbed;
            if (mask.durability <= 0) BreakMask(mask);
            // For example, damage 3 against durability 2 absorbs 2, breaks the mask and returns
            // false with remainingDamage 1.
            return remainingDamage == 0;
        }

        public void CollectMask(PlayerMask mask)
        {
            _currentMasks.Add(mask);
            ActiveMask = MaskCount - 1;
        }

        public void BreakMask(PlayerMask mask)
        {
            _currentMasks.Remove(mask);
            // Max keeps the index at 0 once the list is empty.
            ActiveMask = Mathf.Max(0, MaskCount - 1);
        }
    }
}
