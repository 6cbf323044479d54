namespace BelbeRel.BMFH
{
    /// <summary>
    /// This enumeration type defines the types of fingerprint templates.
    /// </summary>
    // !! This enumeration is Biomatch internal and should not be used as a common enumeration type of
    // !! fingerprint templates. It is not meant for interoperability but collecting the template types
    // !! and their values for the convenience of life. If any application depends on these values it
    // !! may need to be changed later with additions to this enumeration type.
    public enum TemplateType
    {
        /// <summary>
        /// Unspecified is 0, so a default TemplateType means no type was given.
        /// </summary>
        Unspecified = 0,
        BiomatchFlexHMoc = 10, // Moc applications
        BiomatchPiv = 20,
        /// <summary>
        /// The ISO card variants take 31 and 32, next to the standard ISO value 30.
        /// </summary>
        BiomatchIsoStandard = 30,
        BiomatchIsoStandardCard = 31,
        BiomatchIsoCompactCard = 32
    };
}
