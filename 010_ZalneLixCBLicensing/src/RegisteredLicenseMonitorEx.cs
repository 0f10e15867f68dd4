/*
 * Keeps the list of licensed domains and their installation statuses, backed by a database table,
 * plus the license key and feature kept in an XML file. Construction loads the key file. When the
 * table is empty, it then migrates domains from an encrypted isolated-storage file into the table;
 * otherwise it loads them from the table. checkAllDomains then rebuilds the in-memory list from
 * the table, asks the license service again for any domain last checked more than seven days ago,
 * and writes the result back. Changes are signalled by removing a shared domains cache entry, so
 * cached readers reload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using ZalneLix.Fusion.LS.Client;
using ZalneLix.Fusion.LS.Client.LicService;
using DotNetNuke.Services.Exceptions;

namespace ZalneLix.CB.Licensing
{
    public class RegisteredLicenseMonitorEx : IDisposable
    {
        #region "Constants"

        private const string _c_LicenseData = "LicenseData";
        private const string _c_pregisteredDomains = "pregisteredDomains";
        private const string _c_plicenseKey = "licenseKey";
        private const string _c_lastDateCheck = "lastDateCheck";
        private const string _c_registeredDomainsStatuses = "registeredDomainsStatuses";
        private const string _c_DomainsFileName = "seodomains.rgv";
        /// <summary>
        /// Key and IV for decrypting the isolated-storage domain file in ReadDomains; changing
        /// either makes existing files unreadable.
        /// </summary>
        private static byte[] _desKey =
        { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1D, 0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27 };

        private static byte[] _desIV = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// ReadDomains gives up when its attempt counter reaches this value: attempts 0 through 4,
        /// so five tries with a 100 ms pause after each failure.
        /// </summary>
        private const int MAX_ISO_STORE_FILE_OPEN_TRIES = 4;

        #endregion

        #region "Fields"

        private TripleDESCryptoServiceProvider _tripleDes;


        private IsolatedStorageFile _isoStore;


        private string _licenseKey;
        private bool _invalid;

        private DateTime _lastDateCheck;
        private LicenseDomainsInfo _domainsAll;
        /// <summary>
        /// PerDomain stays the feature until ReadLicenseKeyFile finds a key file.
        /// </summary>
        private Features _licenseFeature = Features.PerDomain;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Any failure is logged and swallowed, so a caller may get an instance with an empty key
        /// or a partial domain list.
        /// </summary>
        public RegisteredLicenseMonitorEx()
        {
            _licenseKey = string.Empty;
            _lastDateCheck = DateTime.Now.AddDays(-7);
            _domainsAll = new LicenseDomainsInfo();
            try
            {
                ReadLicenseKeyFile();

                var contr = new ZalneLix_CB_LicenseDomainsController();
                // Migration runs only while the table is empty: each domain read from the file is
                // inserted with EncryptInput set, then the file is deleted.
                if (contr.CountAll() == 0)
                {
                    ReadDomains(0);
                    foreach (LicenseDomain item in _domainsAll._listDomains)
                    {
                        var info = new ZalneLix_CB_LicenseDomainsInfo { EncryptInput = true };
                        info.Domain = item.DomainAlias;
                        info.DomainStatus = item.DomainStatus;
                        info.LastCheck = item.LastDateCheck.ToString();
                        contr.Add(info);
                    }
                    DeleteData(_c_DomainsFileName); // trial files
                }
                else
                {
                    var infos = contr.GetAll();
                    foreach (ZalneLix_CB_LicenseDomainsInfo item in infos)
                    {

                        // Stored dates are parsed as en-US and domains lower-cased, matching the
                        // keys RegisteredDomainsPairs builds.
                        _domainsAll.AddEditDomain(item.DecryptedDomain.ToLower(), Convert.ToDateTime(item.DecryptedDomainLastCheck, new CultureInfo("en-US")), item.DecryptedDomainDomainStatus);
                    }
                }
                // Runs in both branches and replaces the list built above with one rebuilt from
                // the table.
                checkAllDomains();
            }
            catch (Exception ex)
            {
                Exceptions.LogException(ex);
            }
        }


        #endregion



        #region "Properties"

        public DateTime LastDateCheck
        {
            get { return _lastDateCheck; }
        }

        public String LicenseKey
        {
            get { return _licenseKey; }
            set { _licenseKey = value; }
        }

        public Features LicenseFeature
        {
            get { return _licenseFeature; }
            set { _licenseFeature = value; }
        }

        public LicenseDomainsInfo Domains
        {
            get { return _domainsAll; }
            set { _domainsAll = value; }
        }
        public bool Invalid
        {
            get { return _invalid; }
        }

        /// <summary>
        /// Builds a fresh dictionary on every get, keyed by lower-cased alias. Empty aliases are
        /// skipped, and among duplicates the first entry wins. Enum.Parse throws if a stored status
        /// is not an InstallationStatus name. Example: 'Site.com' and 'site.com' yield one
        /// 'site.com' key.
        /// </summary>
        public Dictionary<string, InstallationStatus> RegisteredDomainsPairs
        {
            get
            {
                var dict = new Dictionary<string, InstallationStatus>();

                foreach (LicenseDomain item in _domainsAll._listDomains)
                {
                    if (!String.IsNullOrEmpty(item.DomainAlias) && !dict.ContainsKey(item.DomainAlias.ToLower()))
                         dict.Add(item.DomainAlias.ToLower(), (InstallationStatus)Enum.Parse(typeof(InstallationStatus), item.DomainStatus));
                }

                return dict;
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Every exception is ignored, including the one raised when ReadDomains never opened
        /// _isoStore.
        /// </summary>
        protected void DeleteData(string productId)
        {
            try
            {
                if (_isoStore.GetFileNames(_c_DomainsFileName).Length > 0)
                {
                    _isoStore.DeleteFile(productId);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Implements the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            // The store is opened only by ReadDomains, so it may still be null here.
            if (_isoStore != null)
                _isoStore.Close();
        }

        /// <summary>
        /// Removes the shared domains cache entry so its next reader rebuilds it.
        /// </summary>
        private void writeInternal()
        {
            System.Web.HttpContext.Current.Cache.Remove("ZalneLix_CB_License_Domains_Cache");
        }


        /// <summary>
        /// Without a key file, the empty key and PerDomain feature set at construction stay in
        /// place.
        /// </summary>
        protected void ReadLicenseKeyFile()
        {
            LicenseKeyInfo objDomains = new LicenseKeyInfo();
            string filename = LicenseUtilsConfig.ReturnLicenseKeyFileName();
            if (File.Exists(filename))
            {
                objDomains = (LicenseKeyInfo)LicenseUtilsConfig.Deserialize(filename, new LicenseKeyInfo());
                _licenseKey = objDomains.LicenseKey;
                _licenseFeature = objDomains.LicenseFeature;
            }
        }

        /// <summary>
        /// Writes the current key and feature to the same file ReadLicenseKeyFile reads, replacing
        /// its contents.
        /// </summary>
        public void SaveLicenseKey()
        {
            LicenseKeyInfo objDomains = new LicenseKeyInfo();
            objDomains.LicenseKey = _licenseKey;
            objDomains.LicenseFeature = _licenseFeature;

            LicenseUtilsConfig.Serialize(LicenseUtilsConfig.ReturnLicenseKeyFileName(), objDomains);
        }


        /// <summary>
        /// Read domains stored in isolated storage
        /// </summary>
        protected void ReadDomains(int count)
        {
            PaddingMode padding = PaddingMode.PKCS7;
            try
            {
                // Uses the machine-level store scoped to the application domain; when the domains
                // file is missing, _domainsAll is left as it was.
                _isoStore = IsolatedStorageFile.GetMachineStoreForDomain();
                _tripleDes = new TripleDESCryptoServiceProvider
                {
                    Key = _desKey,
                    IV = _desIV
                };

                padding = _tripleDes.Padding;

                if (_isoStore.GetFileNames(_c_DomainsFileName).Length > 0)
                {
                    using (var w = new IsolatedStorageFileStream(_c_DomainsFileName, FileMode.Open, _isoStore))
                    {
                        using (var cryptoStreamResult = new CryptoStream(w, _tripleDes.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            var r = new StreamReader(cryptoStreamResult);
                            object objDomains = new LicenseDomainsInfo();
                            var serializer = new XmlSerializer(objDomains.GetType());
                            // The decrypted bytes are read as XML and replace the whole domain
                            // list.
                            objDomains = (LicenseDomainsInfo)serializer.Deserialize(r);
                            r.Close();
                            _domainsAll = (LicenseDomainsInfo)objDomains;

                            cryptoStreamResult.Close();
                        }
                        w.Close();
                    }
                }
            }
            catch (IsolatedStorageException)
            {
                // Each isolated-storage failure waits 100 ms and recurses with a higher count;
                // past the limit the exception propagates to the constructor, which logs it.
                Thread.Sleep(100);
                if (count >= MAX_ISO_STORE_FILE_OPEN_TRIES)
                    throw;
                ReadDomains(count + 1);
            }
            finally
            {
                _tripleDes.Padding = padding;
            }
        }


        /// <summary>
        /// Rebuilds _domainsAll from the table only, so entries held just in memory are dropped.
        /// </summary>
        private void checkAllDomains()
        {
            const int dateInterval = 7;
            _domainsAll = new LicenseDomainsInfo();
            var contr = new ZalneLix_CB_LicenseDomainsController();
            foreach (ZalneLix_CB_LicenseDomainsInfo item in contr.GetAll())
            {

                // Only spans over seven whole days trigger a recheck. A domain checked 8 days ago
                // (span.Days 8) is queried again, while one checked 7 days and some hours ago
                // (span.Days 7) is not.
                var span = DateTime.Now - Convert.ToDateTime(item.DecryptedDomainLastCheck, new CultureInfo("en-US"));
                if (span.Days > dateInterval)
                {
                    // Each stale domain costs one license-service request made with the current
                    // key.
                    var licenseUtility = new LicenseUtility(Assembly.GetExecutingAssembly(), _licenseKey, item.DecryptedDomain.ToLower());
                    InstallationStatus newDomainStatus = licenseUtility.GetInstallationStatus();
                    _domainsAll.AddEditDomain(item.DecryptedDomain.ToLower(), DateTime.Now, newDomainStatus.ToString());
                    item.EncryptInput = true;
                    // The new check date is written in en-US format so the parse above reads it
                    // back.
                    item.LastCheck = DateTime.Now.ToString(new CultureInfo("en-US"));
                    item.DomainStatus = newDomainStatus.ToString();
                    contr.Update(item);
                }
                else
                {
                    _domainsAll.AddEditDomain(item.DecryptedDomain.ToLower(), Convert.ToDateTime(item.DecryptedDomainLastCheck, new CultureInfo("en-US")), item.DecryptedDomainDomainStatus);
                }
            }
            
            // Drops the shared domains cache entry so later readers see the rebuilt statuses.
            if (System.Web.HttpContext.Current.Cache["ZalneLix_CB_License_Domains_Cache"] != null)
                System.Web.HttpContext.Current.Cache.Remove("ZalneLix_CB_License_Domains_Cache");
        }

        #endregion
    }

}
