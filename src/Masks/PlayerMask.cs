/*
 * Mask asset holding display data, a list of stat effects and a durability; Use writes each effect
 * into the player's matching stat, then hands the mask to the player's PlayerMaskHolder.
 */
using Player;
using UnityEngine;
using System.Collections.Generic;

namespace Masks
{
    [CreateAssetMenu(fileName = "New Mask", menuName = "ScriptableObjects/Mask", order = 1)]
    public class PlayerMask : ScriptableObject
    {
        public string maskName;
        public Sprite iconSprite;
        public Mesh maskMesh;
        public string description;

        public List<StatValue> effects;
        [Range(0, 5)] public int durability;

        public void Use(PlayerController player)
        {
            foreach (StatValue effect in effects)
            {
                if (!player.stats.TryGetValue(effect.stat, out PlayerStat playerStat))
                {
                    Debug.LogError($"Player {player.name} has no buff {effect.stat}!");
                    continue;
                }

                // Assigns rather than adds, so a later mask replaces any earlier modifier on the
                // same stat.
                playerStat.modifier = effect.value;
            }

            player.GetComponent<PlayerMaskHolder>().CollectMask(this);
        }
    }
}
