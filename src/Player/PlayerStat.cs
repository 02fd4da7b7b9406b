namespace Player
{
    /// <summary>
    /// One of the player's stats. A mask's effect sets its modifier on top of the base value.
    /// </summary>
    public class PlayerStat
    {
        public float baseValue;
        public float modifier;

        public float GetValue()
        {
            return baseValue + modifier;
        }
    }
}
