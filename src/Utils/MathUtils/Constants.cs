/*
 * Angle constants in radians as floats: half, full and quarter turn.
 */
namespace Utils.MathUtils
{
    public static class Constants
    {
        public const float PI = 3.14159265359f;
        public const float TAU = 2f * PI;
        public const float PI_BY_2 = 0.5f * PI;
    }
}
