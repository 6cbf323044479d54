namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type specifies the finger an image was taken of.
    /// </summary>
    public enum BM_Finger
    {
        Unknown = 0
    };
}
