namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type specifies the possible types of readers for purposes of specifying the behavior of the reader during verification.
    /// </summary>
    public enum BM_ReaderTypes
    {
        Unspecified,
        Swipe,
        FlatBed
    };

    /// <summary>
    /// This enumeration type specifies the possible FAR levels used by the VerifyX and IdentifyX functions.
    /// </summary>
    public enum BM_FarLevel
    {
        /// <summary>
        /// Each level is roughly int.MaxValue divided by the rate, truncated: 2147483647 / 100 =
        /// 21474836, and 2147483647 / 1000000 = 2147.
        /// </summary>
        Far100    = 21474836,
        Far1000   =  2147483,
        Far10000  =   214748,
        Far100000 =    21474,
        Far1000000=     2147
    };
}
