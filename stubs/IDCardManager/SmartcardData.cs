// Stand-in for the card data of the maker's card library (see CardManager.cs). A card file holds
// "Key=Value" lines: ATR and the fields below by name. The photo and the signature are the image
// files photo.jpg and signature.jpg beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace GALBENO.SELRODEX.Smartcard.IDCardManager
{
    /// <summary>
    /// Load splits each line at its first '=' into a dictionary, keeps ATR, and copies a named
    /// field by reflection only when the CardManager flag mapped to it in Fields is on; the photo
    /// and signature load under their own flags. SeralizeObject writes the properties back in
    /// Fields order and skips nulls, so a field whose flag was off has no element.
    /// </summary>
    public class SmartcardData
    {
        /// <summary>
        /// Each card field with the ToInclude flag of the group it belongs to.
        /// </summary>
        private static readonly Dictionary<string, Func<CardManager, bool>> Fields = new Dictionary<string, Func<CardManager, bool>>
        {
            { "CardCountry", m => true }, { "IdNumber", m => true }, { "CardSerialNumber", m => true },
            { "CardIssueDate", m => true }, { "CardexpiryDate", m => true },
            { "EnglishFullName", m => m.ToIncludePersonalInfo }, { "ArabicFullName", m => m.ToIncludePersonalInfo },
            { "Gender", m => m.ToIncludePersonalInfo }, { "NationalityCode", m => m.ToIncludePersonalInfo },
            { "BirthDate", m => m.ToIncludePersonalInfo }, { "PassportNumber", m => m.ToIncludePassportInfo },
            { "EmploymentNameEnglish", m => m.ToIncludeEmploymentInfo }, { "EmploymentNameArabic", m => m.ToIncludeEmploymentInfo },
            { "OccupationEnglish", m => m.ToIncludeEmploymentInfo }, { "OccupationArabic", m => m.ToIncludeEmploymentInfo },
        };

        internal string Atr;
        public string CardCountry { get; set; }
        public string IdNumber { get; set; }
        public string CardSerialNumber { get; set; }
        public string CardIssueDate { get; set; }
        public string CardexpiryDate { get; set; }
        public string EnglishFullName { get; set; }
        public string ArabicFullName { get; set; }
        public string Gender { get; set; }
        public string NationalityCode { get; set; }
        public string BirthDate { get; set; }
        public string PassportNumber { get; set; }
        public string EmploymentNameEnglish { get; set; }
        public string EmploymentNameArabic { get; set; }
        public string OccupationEnglish { get; set; }
        public string OccupationArabic { get; set; }
        public byte[] Photo { get; set; }
        public byte[] Signature { get; set; }
        public Dictionary<string, string> MiscellaneousTextData { get; } = new Dictionary<string, string>();

        internal static Dictionary<string, string> ReadCardFile(string cardFile)
        {
            return File.ReadAllLines(cardFile).Where(l => l.Contains('='))
                .Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(kv => kv[0].Trim(), kv => kv[1].Trim());
        }

        internal static SmartcardData Load(string cardFile, CardManager groups)
        {
            Dictionary<string, string> values = ReadCardFile(cardFile);
            SmartcardData data = new SmartcardData();
            values.TryGetValue("ATR", out data.Atr);
            foreach (var field in Fields)
            {
                if (field.Value(groups) && values.TryGetValue(field.Key, out string value))
                    typeof(SmartcardData).GetProperty(field.Key).SetValue(data, value);
            }
            string folder = Path.GetDirectoryName(cardFile);
            if (groups.ToIncludePhoto && File.Exists(Path.Combine(folder, "photo.jpg")))
                data.Photo = File.ReadAllBytes(Path.Combine(folder, "photo.jpg"));
            if (groups.ToIncludeSignature && File.Exists(Path.Combine(folder, "signature.jpg")))
                data.Signature = File.ReadAllBytes(Path.Combine(folder, "signature.jpg"));
            return data;
        }

        /// <summary>
        /// Writes the card data as one XML document: each field read, the photo and signature in
        /// base64, and MiscellaneousTextData as Item elements with a Key attribute.
        /// </summary>
        public void SeralizeObject(XmlWriter writer)
        {
            writer.WriteStartElement("SmartcardData");
            foreach (string name in Fields.Keys)
            {
                object value = typeof(SmartcardData).GetProperty(name).GetValue(this);
                if (value != null) writer.WriteElementString(name, (string)value);
            }
            foreach (var image in new[] { Tuple.Create("Photo", Photo), Tuple.Create("Signature", Signature) })
            {
                if (image.Item2 == null) continue;
                writer.WriteStartElement(image.Item1);
                writer.WriteBase64(image.Item2, 0, image.Item2.Length);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("MiscellaneousTextData");
            foreach (var item in MiscellaneousTextData)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Key", item.Key);
                writer.WriteString(item.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();
        }
    }
}
