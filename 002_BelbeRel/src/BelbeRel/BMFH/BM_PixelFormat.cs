namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type specifies the pixel format of an image.
    /// </summary>
    public enum BM_PixelFormat
    {
        /// <summary>
        /// Explicit values keep each format's code fixed if members move.
        /// </summary>
        Format8bppGrayscale = 0,
        Format1bppGrayscale = 1
    };
}
