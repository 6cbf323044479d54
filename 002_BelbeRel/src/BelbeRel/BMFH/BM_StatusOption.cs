namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type specifies bits in a byte used to mark the given information as valid.
    /// </summary>
    public enum BM_StatusOption : byte
    {
        /// <summary>
        /// Each flag is a separate bit, so flags can be OR-ed together in one byte.
        /// </summary>
        Present   = 1 << 0, // Current status valid.
        Condition = 1 << 1, // Condition status valid.
        Quality   = 1 << 2, // Quality value valid.
        Image     = 1 << 3  // Image valid.
    };
}
