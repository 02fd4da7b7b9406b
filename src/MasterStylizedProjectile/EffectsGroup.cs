/*
 * Holds one effect's name; BulletDatas.Effects keeps a list of these, and the dropdown shows them
 * as its options.
 */
using System;

namespace MasterStylizedProjectile
{
    [Serializable]
    public class EffectsGroup
    {
        public string EffectName;
    }
}
