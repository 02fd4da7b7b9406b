/*
 * Pairs a stat with the value a mask assigns to it.
 */
using System;

namespace Player
{
    [Serializable]
    public struct StatValue
    {
        public Stats stat;
        public float value;
    }
}
