/// <summary>
/// 水面质量
/// </summary>
public enum WaterQuality
{
    /// <summary>
    /// Better quality has the larger value, so levels compare numerically.
    /// </summary>
    High = 2,//极高
    Medium = 1,//良
    Low = 0//低
}
