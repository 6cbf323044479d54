// Stand-in for the maker's PC/SC card library (GALBENO.SELRODEX.Smartcard.IDCardManager), which is
// not served. Reader and card are a device, so this is a plain stand-in: the readers are the
// sub-folders of the folder named by the environment variable EREVEALER_READERS, and a card is in
// a reader while a file card.txt lies in that reader's folder (see SmartcardData).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;

namespace GALBENO.SELRODEX.Smartcard.IDCardManager
{
    public delegate void CardInsertedEventHandler(string readerName, string atr);

    public delegate void OnCardRemovedEventHandler(string readerName);

    /// <summary>
    /// Lists the readers, that is the sub-folders of the readers folder, sorted by name.
    /// </summary>
    public class KOBSCReaderIO
    {
        public void ListReaders(ArrayList readers)
        {
            readers.Clear();
            readers.AddRange(CardManager.ReaderNames());
        }
    }

    public class CardManager
    {
        public const string ReadersFolderVariable = "EREVEALER_READERS";
        public const string CardFileName = "card.txt";

        private string preferedReader;
        private CancellationTokenSource watcher;

        public event CardInsertedEventHandler OnCardInserted;
        public event OnCardRemovedEventHandler OnCardRemovedEvent;

        public KOBSCReaderIO KOBSCReaderIO { get; } = new KOBSCReaderIO();
        public SmartcardData SmartcardData { get; private set; } = new SmartcardData();
        public string SelectedReaderName { get; private set; }
        public string DetectedATR { get; private set; }

        public bool ToIncludeAddressInfo { get; set; }
        public bool ToIncludeEmploymentInfo { get; set; }
        public bool ToIncludePassportInfo { get; set; }
        public bool ToIncludePersonalInfo { get; set; }
        public bool ToIncludePhoto { get; set; }
        public bool ToIncludeSignature { get; set; }
        public bool ToIncludeDisabilityInfo { get; set; }
        public bool ToIncludeBiometricSupportInfo { get; set; }

        internal static string[] ReaderNames()
        {
            string folder = Environment.GetEnvironmentVariable(ReadersFolderVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return new string[0];
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        private static string CardFile(string readerName)
        {
            return Path.Combine(Environment.GetEnvironmentVariable(ReadersFolderVariable) ?? "", readerName ?? "", CardFileName);
        }

        /// <summary>
        /// False when there is no reader. The first reader is selected unless one was preferred.
        /// </summary>
        public bool InitializesSCReaderLibrary()
        {
            string[] readers = ReaderNames();
            if (readers.Length == 0) return false;
            if (!readers.Contains(preferedReader)) preferedReader = readers[0];
            return true;
        }

        public void SetPreferedReader(string readerName)
        {
            preferedReader = readerName;
        }

        public string getSelectedReader()
        {
            return preferedReader;
        }

        /// <summary>
        /// Watches the preferred reader from a thread of its own, as a PC/SC monitor does, and
        /// raises OnCardInserted / OnCardRemovedEvent when the card file appears / goes.
        /// </summary>
        public void EnableSmartcardEvents()
        {
            DisableSmartcardEvents();
            CancellationTokenSource stop = watcher = new CancellationTokenSource();
            string reader = preferedReader;
            Thread thread = new Thread(() =>
            {
                bool present = File.Exists(CardFile(reader));
                while (!stop.Token.WaitHandle.WaitOne(200))
                {
                    try
                    {
                        bool now = File.Exists(CardFile(reader));
                        if (now == present) continue;
                        present = now;
                        if (now) OnCardInserted?.Invoke(reader, SmartcardData.ReadCardFile(CardFile(reader))["ATR"]);
                        else OnCardRemovedEvent?.Invoke(reader);
                    }
                    catch (Exception ex) when (ex is IOException || ex is System.Collections.Generic.KeyNotFoundException)
                    {
                        present = false; // the card file went, or was half written, while it was read
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void DisableSmartcardEvents()
        {
            watcher?.Cancel();
            watcher = null;
        }

        /// <summary>
        /// Tells whether a card is in the selected reader (the form asks for reader 0) and keeps
        /// the reader's name and the card's ATR in SelectedReaderName and DetectedATR.
        /// </summary>
        public bool ReadInsertedCardFromReaderId(int readerId)
        {
            if (!File.Exists(CardFile(preferedReader))) return false;
            SelectedReaderName = preferedReader;
            DetectedATR = SmartcardData.ReadCardFile(CardFile(preferedReader))["ATR"];
            return true;
        }

        /// <summary>
        /// Reads the card in the reader into SmartcardData, with the groups whose ToInclude flag
        /// is set. False when no card is there or the card has another ATR.
        /// </summary>
        public bool ReadKnownInsertedCardFromReader(string readerName, string atr)
        {
            string cardFile = CardFile(readerName);
            if (!File.Exists(cardFile)) return false;
            SmartcardData data = SmartcardData.Load(cardFile, this);
            if (data == null || data.Atr != atr) return false;
            SmartcardData = data;
            return true;
        }
    }
}
