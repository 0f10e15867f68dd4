/*
 * Tracks when the product was first and last used on this machine by keeping both dates in a
 * TripleDES-encrypted XML file in machine-scoped isolated storage. The constructor reads the file,
 * checks whether the stored last-use date is plausible, and writes the dates back. ReadData must
 * run before WriteData or DeleteData, because it opens the store and builds the cipher they share.
 * Read and write errors are swallowed, so a missing file leaves both dates at the current UTC
 * time.
 */
using System;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Xml;
using System.Globalization;
using System.Text;

namespace ZalneLix.CB.Licensing
{
    public class EvaluationLicenseMonitor : IDisposable
    {
        private TripleDESCryptoServiceProvider _tripleDes;
        private IsolatedStorageFile _isoStore;

        private DateTime _firstUseDate;
        private DateTime _lastUseDate;

        private bool _invalid;

        public EvaluationLicenseMonitor()
        {
            _firstUseDate = DateTime.UtcNow;
            _lastUseDate = _firstUseDate;

            try
            {
                ReadData("SEO.evl", ref _firstUseDate, ref _lastUseDate);
            }
            catch { }

            // This is negative when the stored last-use date lies ahead of now. Example: a date
            // stored 10 hours ahead gives -10, which is below -6, so the instance is marked
            // invalid. A date stored 30 hours ago gives 30, which is above 24, so now is written
            // as the new last-use date. Anything in between rewrites the stored date unchanged.
            double hoursSinceLastUse = DateTime.UtcNow.Subtract(_lastUseDate).TotalHours;
            // Only the written value changes; LastUseDate keeps reporting the date read from the
            // file.
            DateTime lastDateToWrite = _lastUseDate;
            if (hoursSinceLastUse < -6.0) // lastuse date is newer than now
            {
                _invalid = true;
            }
            else if (hoursSinceLastUse > 24.0)
            {
                lastDateToWrite = DateTime.UtcNow;
            }

            try
            {
                WriteData("SEO.evl", _firstUseDate, lastDateToWrite);
            }
            catch { }
        }

        /// <summary>
        /// Gets if the date this evaluation has been used is invalid.
        /// </summary>
        public bool Invalid
        {
            get { return _invalid; }
        }

        /// <summary>
        /// Gets the first time this evaluation license has been used.
        /// </summary>
        public DateTime FirstUseDate
        {
            get { return _firstUseDate; }
        }

        /// <summary>
        /// Gets the last time this evaluation license has been used.
        /// </summary>
        public DateTime LastUseDate
        {
            get { return _lastUseDate; }
        }

        /// <summary>
        /// Gets the amount of days this evaluation license has been used.
        /// </summary>
        /// <remarks>
        /// This property only works after an instance of <see cref="EvaluationLicenseMonitor" />
        /// has been created.
        /// </remarks>
        public int DaysInUse
        {
            // Counts whole days since first use, plus one so the first day counts as day 1; for
            // example, a first use 36 hours ago gives 1 + 1 = 2.
            get { return DateTime.UtcNow.Subtract(_firstUseDate).Days + 1; }
        }

        protected void ReadData(
            string productId,
            ref DateTime firstUseDate,
            ref DateTime lastUseDate)
        {
            _isoStore = IsolatedStorageFile.GetMachineStoreForDomain();

            _tripleDes = new TripleDESCryptoServiceProvider();
            _tripleDes.Key = _desKey;
            _tripleDes.IV = _desIV;

            // The exact file name serves as the search pattern, so a non-empty result means the
            // file exists; otherwise the dates passed in stay as they were.
            if (_isoStore.GetFileNames(productId).Length > 0)
            {
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(productId, System.IO.FileMode.Open, _isoStore))
                using (CryptoStream cryptStream = new CryptoStream(isoStream, _tripleDes.CreateDecryptor(), CryptoStreamMode.Read))
                using (XmlTextReader r = new XmlTextReader(cryptStream, XmlNodeType.Element, null))
                {
                    r.DtdProcessing = DtdProcessing.Prohibit;
                    // The elements must appear in this order; any mismatch or undecryptable
                    // content throws, and the constructor catches it.
                    r.ReadStartElement("EvaluationData");

                    // Dates are parsed with the invariant culture to match the ToString format
                    // used in WriteData, so the file reads back the same on servers with any
                    // culture.
                    firstUseDate = DateTime.Parse(r.ReadElementString("FirstUseDate"), CultureInfo.InvariantCulture);
                    lastUseDate = DateTime.Parse(r.ReadElementString("LastUseDate"), CultureInfo.InvariantCulture);

                    r.ReadEndElement();
                }
            }
        }

        protected void WriteData(
            string productId,
            DateTime firstUseDate,
            DateTime lastUseDate)
        {
            // OpenOrCreate makes the file on first run; the store and cipher come from ReadData.
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(productId, System.IO.FileMode.OpenOrCreate, _isoStore))
            using (CryptoStream cryptStream = new CryptoStream(isoStream, _tripleDes.CreateEncryptor(), CryptoStreamMode.Write))
            using (XmlTextWriter w = new XmlTextWriter(cryptStream, Encoding.UTF8))
            {
                w.WriteStartElement("EvaluationData");
                w.WriteElementString("FirstUseDate", firstUseDate.ToString(CultureInfo.InvariantCulture));
                w.WriteElementString("LastUseDate", lastUseDate.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();
            }
        }
		
		protected void DeleteData(string productId)
		{
			_isoStore.DeleteFile(productId);
		}

        public void Dispose()
        {
            _isoStore.Close();
        }

        // placeholder key
        private static byte[] _desKey = new byte[]
            {
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B,
                0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16,
                0x17, 0x18
            };

        private static byte[] _desIV = new byte[]
            {
                0xA3, 0xEF, 0xD6, 0x21, 0x37, 0x80, 0xCC, 0xB1
            };

    }
}
