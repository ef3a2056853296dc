/*
 * Ranks water quality so Low, Medium and High compare as 0, 1, 2.
 */
namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0
    }
}
