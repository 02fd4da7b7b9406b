/*
 * Asset listing effect groups; the dropdown controller turns each entry into one option, keeping
 * its position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MasterStylizedProjectile
{
    [CreateAssetMenu(menuName = "MasterStylizedProjectile/BulletDatas")]
    public class BulletDatas : ScriptableObject
    {
        public List<EffectsGroup> Effects = new();
    }
}
