namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type defines sensor type codes.
    /// </summary>
    public enum BM_Sensor
    {
        /// <summary>
        /// Codes are fixed numbers, not declaration order, so members can be reordered but never
        /// renumbered.
        /// </summary>
        Unknown   = 00, /// Unknown sensor.
        UpekTcs1  = 20, /// Upek TCs1 sensor.
        UpekTcs2  = 14, /// Upek TCs2 sensor.
        Aes2501   = 17, /// AES2501
        UpekTcs3  = 21  /// Upek TCs3 sensor.
    };
}
