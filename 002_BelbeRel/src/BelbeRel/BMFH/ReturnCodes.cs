namespace BelbeRel.BMFH
{
    // The following enumeration is used by an application to determine what caused a failure in a captureX function.
    /// <summary>
    /// This enumeration type specifies the quality of an image.
    /// </summary>
    public enum BM_ImageCondition
    {
        /// <summary>
        /// Negative so that an unknown condition never equals Ok at 0 or any real condition.
        /// </summary>
        Unknown     = -1, // No value information available.
        Ok          = 0,  // Image OK.
        TooWet      = 1,  // Too much moisture on finger.
        TooDry      = 2,  // Too little moisture on finger.
        TooSmall    = 3,  // Too little of the finger on the sensor.
        BadFinger   = 4   // Finger not detected at all or due to other reasons.
    };

    /// <summary>
    /// This enumeration type specifies whether an image was captured.
    /// </summary>
    public enum BM_ImagePresent
    {
        /// <summary>
        /// False is 0, so a default or unset BM_ImagePresent reads as no image.
        /// </summary>
        True = 1,
        False = 0 // (no image)
    };

    /// <summary>
    /// This enumeration type specifies the return codes of BM API functions.
    /// </summary>
    public enum BM_ReturnCode
    {
        /// <summary>
        /// Codes are not contiguous. Casting any other int still gives a BM_ReturnCode that has no
        /// name here.
        /// </summary>
        Ok        = 0,     // All ok.
        Cancelled = 2,     // The function was cancelled by Cancel().
        Reader    = 6,     // The reader was not found or did not respond.
        TimedOut  = 16,    // CaptureX exceeded the specified timeout.
        Quality   = 23     // Task Failed. Poor verify, enroll, or poor image quality.
    };
}
