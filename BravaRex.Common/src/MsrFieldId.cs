namespace BravaRex.Common
{
    /// <summary>
    /// Ids of the MSR fields that MsrFieldInfo describes.
    /// </summary>
    public enum MsrFieldId
    {
        TurboRatio1,
        TurboRatio2,
        TurboRatio3,
        TurboRatio4,
        TurboRatio5,
        TurboRatio6,
        TurboRatio7,
        TurboRatio8,
        TurboRatio9,
        TurboRatio10,
        EfficientCoreTurboRatio1,
        EfficientCoreTurboRatio2,
        EfficientCoreTurboRatio3,
        EfficientCoreTurboRatio4,
        EfficientCoreTurboRatio5,
        EfficientCoreTurboRatio6,
        EfficientCoreTurboRatio7,
        EfficientCoreTurboRatio8
    }
}
