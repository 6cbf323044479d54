namespace BelbeRel.BMFH
{
    /// <summary>
    /// A fingerprint reader, known by its name; a reader on a smart card has a card handle.
    /// </summary>
    public class BM_Reader
    {
        public BM_Reader(string readerIdentificationString)
        {
            ReaderIdentificationString = readerIdentificationString;
        }

        public string ReaderIdentificationString { get; }

        public System.IntPtr SmartCardHandle { get; }
    }
}
