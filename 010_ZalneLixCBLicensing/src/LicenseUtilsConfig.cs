/*
 * Static helpers that work out which domain alias a request belongs to and check licensing for it.
 * ReturnProperAlias and the FilterCheckLicenseIsValid overloads first derive an alias from the
 * request URL with ReturnAliasFromUrl. They then prefer the alias mapped to the request's tabid by
 * ReturnPortalAliasByTabId, which keeps that tab-to-alias map in the ASP.NET cache for an hour.
 * The resolved alias feeds the LicenseUtility and LicenseTools checks. The class also locates the
 * license key file, gives generic XML read and write for it, and reads the machineKey decryption
 * key from web.config.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using ZalneLix.Fusion.LS.Client;
using ZalneLix.Fusion.LS.Client.LicService;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Exceptions;
using Microsoft.ApplicationBlocks.Data;

using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

namespace ZalneLix.CB.Licensing
{
    public abstract class LicenseUtilsConfig
    {
        public static string ReturnAliasFromUrl(string inputUrl, string pScheme, bool replaceScheme)
        {
            string domain = "";
            string[] inputUrlArr = inputUrl.Split(Convert.ToChar("/"));
            PortalAliasInfo portalAlias = null;
            PortalAliasInfo portalAliasEx = null;
            if (inputUrlArr.Length > 0)
            {
                foreach (string part in inputUrlArr)
                {
                    if (part.Contains("http") || String.IsNullOrEmpty(part))
                        continue;
                    domain = domain == "" ? part : domain + "/" + part;
                    if (portalAlias == null)
                        portalAlias = PortalAliasController.GetPortalAliasInfo(domain);
                    else
                    {
                        portalAliasEx = PortalAliasController.GetPortalAliasInfo(domain);
                        if (portalAliasEx != null)
                            break;
                        domain = domain.Replace("/" + part, "");
                        break;
                    }
                }
            }
            if (replaceScheme)
                domain = domain.Replace(pScheme + "://", "");
            return domain;
        }




        /// <summary>
        /// Returns the domain alias mapped to a tab id, or an empty string when the tab is unknown.
        /// The map comes from the data provider and is cached for 60 minutes absolute. A lookup
        /// that misses in a cached map reloads it from the database, so newly added tabs are found
        /// before the hour ends.
        /// </summary>
        public static string ReturnPortalAliasByTabId(int tabId)
        {
            var dict = new Dictionary<string, string>();
            string tabIdString = tabId.ToString();

            
            if (HttpContext.Current.Cache["ZALNELIX_CB_TabsPortalAlias_Cache"] != null)
            {
                dict = (Dictionary<string, string>)HttpContext.Current.Cache["ZALNELIX_CB_TabsPortalAlias_Cache"];
                if (dict.ContainsKey(tabIdString))
                    return dict[tabIdString];
                // The cached instance itself is emptied, then its entry removed, so the rebuilt
                // map can be stored below.
                dict.Clear();
                HttpContext.Current.Cache.Remove("ZALNELIX_CB_TabsPortalAlias_Cache");

                var reader = DataProvider.Instance().ZalneLix_CB_GetDomainAliasByTabs();
                DataTable rez = Globals.ConvertDataReaderToDataTable(reader);

                foreach (DataRow row in rez.Rows)
                {
                    // Add throws if the provider returns the same TabID twice.
                    dict.Add(row["TabID"].ToString(), row["DomainAlias"].ToString());
                }
                var absExpiration = DateTime.Now.AddMinutes(60);
                // Adds only when no other request has stored a map since the removal;
                // TimeSpan.Zero means no sliding expiration.
                if (HttpContext.Current.Cache["ZALNELIX_CB_TabsPortalAlias_Cache"] == null)
                    HttpContext.Current.Cache.Add("ZALNELIX_CB_TabsPortalAlias_Cache", dict, null, absExpiration, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);

                if (dict.ContainsKey(tabIdString))
                    return dict[tabIdString];
            }
            else  //no cache
            {
                var reader = DataProvider.Instance().ZalneLix_CB_GetDomainAliasByTabs();
                DataTable rez = Globals.ConvertDataReaderToDataTable(reader);
                foreach (DataRow row in rez.Rows)
                {
                    dict.Add(row["TabID"].ToString(), row["DomainAlias"].ToString());
                }
                var absExpiration = DateTime.Now.AddMinutes(60);
                if (HttpContext.Current.Cache["ZALNELIX_CB_TabsPortalAlias_Cache"] == null)
                    HttpContext.Current.Cache.Add("ZALNELIX_CB_TabsPortalAlias_Cache", dict, null, absExpiration, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);

                if (dict.ContainsKey(tabIdString))
                    return dict[tabIdString];
            }
            return "";
        }


        /// <summary>
        /// Builds the key file path under the application root, creating the Config folder first so
        /// Serialize can create the file there.
        /// </summary>
        public static string ReturnLicenseKeyFileName()
        {
            string path = HttpRuntime.AppDomainAppPath + @"\DesktopModules\ZalneLix.CB.Admin\Config\";

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            path += "CBlic.rgv";
            return path;
        }

        /// <summary>
        /// The passed object only supplies the type for XmlSerializer; a new instance read from the
        /// file is returned, so callers must use the return value.
        /// </summary>
        public static object Deserialize(string file, object o)
        {
            var serializer = new XmlSerializer(o.GetType());
            var reader = File.OpenText(file);
            o = serializer.Deserialize(reader);
            reader.Close();
            return o;
        }

        public static void Serialize(string file, object o)
        {
            var serializer = new XmlSerializer(o.GetType());
            // CreateText overwrites any existing file.
            var writer = File.CreateText(file);
            serializer.Serialize(writer, o);
            writer.Flush();
            writer.Close();

        }

        public static void FilterCheckLicenseIsValid(HttpApplication app, HttpRequest request)
        {
            string strURL = app.Request.Url.AbsoluteUri;
            int tabId;
            if (!Int32.TryParse(request.QueryString["tabid"], out tabId))
                tabId = Null.NullInteger;
            string strDomain = ReturnAliasFromUrl(strURL, request.Url.Scheme, true);
            if (tabId != -1)
            {
                string pAlias = ReturnPortalAliasByTabId(tabId);
                pAlias = pAlias.ToLower();
                if (!String.IsNullOrEmpty(pAlias))
                    strDomain = pAlias;
            }
        }

        /// <summary>
        /// Only builds the LicenseUtility for this licensing assembly, the given key and the
        /// request's resolved alias; the caller asks it for the status.
        /// </summary>
        public static LicenseUtility ReturnLicenseInstallationStatus(HttpRequest request, string pLicenseKey)
        {
            LicenseUtility licenseUtility = new LicenseUtility(Assembly.GetExecutingAssembly(),
                                                               pLicenseKey,
                                                               ReturnProperAlias(request));

            return licenseUtility;
        }


        /// <summary>
        /// The alias mapped to the request's tabid wins over the URL-derived one and is
        /// lower-cased; the URL-derived fallback keeps its original case. Example: '?tabid=56'
        /// where tab 56 maps to 'Shop.Site.com' returns 'shop.site.com'.
        /// </summary>
        public static string ReturnProperAlias(HttpRequest request)
        {
            string strURL = request.Url.AbsoluteUri;
            int tabId;
            // Null.NullInteger is -1, so a missing or non-numeric tabid skips the tab-alias lookup
            // below.
            if (!Int32.TryParse(request.QueryString["tabid"], out tabId))
                tabId = Null.NullInteger;
            String strDomain = ReturnAliasFromUrl(strURL, request.Url.Scheme, true);
            if (tabId != -1)
            {
                string pAlias = ReturnPortalAliasByTabId(tabId);
                pAlias = pAlias.ToLower();
                if (!String.IsNullOrEmpty(pAlias))
                    strDomain = pAlias;
            }
            return strDomain;
        }

        /// <summary>
        /// Returns the decryptionKey attribute of system.web/machineKey in web.config, or an empty
        /// string when the element or attribute is absent.
        /// </summary>
        public static String GetMachineDecryptionKey()
        {
            var fileName = Globals.ApplicationMapPath + "\\web.config";
            var doc = new XmlDocument();
            // load the file so that it's not locked by this application
            var file = new FileStream(fileName, FileMode.Open,
                                      FileAccess.Read, FileShare.ReadWrite);
            try
            {
                doc.Load(file);
                var machineKey = doc.SelectSingleNode("//configuration/system.web/machineKey");
                if (machineKey != null)
                {
                    var attribute = machineKey.Attributes["decryptionKey"];
                    if (attribute != null)
                    {
                        return attribute.Value;
                    }
                }
                return string.Empty;
            }
            finally
            {
                // Runs whether Load succeeds, throws or returns early, so the shared read handle
                // is always released.
                file.Close();
                file.Dispose();
            }
        }

        /// <summary>
        /// Returns false with an HTML warning only when the resolved alias is not registered and
        /// the evaluation for the request host has expired. An unregistered domain still inside its
        /// evaluation passes, and on true the message stays empty.
        /// </summary>
        public static bool FilterCheckLicenseIsValid(HttpRequest request, out string pLicenseMessage)
        {
            pLicenseMessage = string.Empty;
            string strURL = request.Url.AbsoluteUri;
            int tabId;
            if (!Int32.TryParse(request.QueryString["tabid"], out tabId))
                tabId = Null.NullInteger;
            string strDomain = ReturnAliasFromUrl(strURL, request.Url.Scheme, true);
            if (tabId != -1)
            {
                string pAlias = ReturnPortalAliasByTabId(tabId);
                pAlias = pAlias.ToLower();
                if (!String.IsNullOrEmpty(pAlias))
                    strDomain = pAlias;
            }

            // The expiry check takes request.Url.Host, not the tab-resolved alias used for the
            // registration check.
            if (!LicenseTools.IsDomainRegistered(strDomain) && LicenseTools.IsEvaluationExpired(request.Url.Host))
            {
                string linkbuynow = "http://www.vendor.example/buy-now";
                const string WarningMessage = "<table border=\"1\" bordercolor=\"#FFCC00\" style=\"background-color:#FFFFCC\" width=\"100%\" cellpadding=\"3\" cellspacing=\"3\">\t<tr>\t\t<td align=\"center\"><strong>ZalneLix CB Trial Expired! <br/> Please purchase license on <a href=\"{0}\" target=\"_blank\">www.vendor.example</a></strong></td>\t</tr></table>";
                pLicenseMessage = string.Format(WarningMessage, linkbuynow);

                return false;
            }

            return true;
        }
    }
}
