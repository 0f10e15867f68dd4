using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using ZalneLix.Fusion.LS.Client;
using ZalneLix.Fusion.LS.Client.LicService;
using System.Reflection;
using DotNetNuke.Entities.Host;
using System.Web.Caching;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace ZalneLix.CB.Licensing
{
  #region LicenseTools

  /// <summary>
  /// This class only exposes static methods for various licensing-related tasks, like:
  /// - returning whether an evaluation trial is expired
  /// - how many days left in evaluation
  /// - check if a particular domain is registered
  /// - check whether current license is per domain or per installation
  /// - returning the list of licensed domains, regardless of license type
  /// </summary>
  public abstract class LicenseTools
  {

    /// <summary>
    /// Returns the result of the trial check; the result is cached for a few minutes.
    /// </summary>
    public static bool IsEvaluationExpired(string pHostUrl)
    {
      bool res = true;

      // The trial check runs only when the cached result is missing or has expired.
      bool shouldRenew = HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache] == null;
      if (shouldRenew)
      {
        TrialChecker checker = new TrialChecker(Assembly.GetExecutingAssembly(), pHostUrl);
        res = checker.Check();

        // Absolute expiry with no sliding window, so a change in trial state shows up at most 15
        // minutes late.
        DateTime expTime = DateTime.Now.AddMinutes(LicenseConsts._c_ZalneLix_CB_License_CacheTimeout);
        // Cache.Add keeps an existing entry and does not overwrite it, so a value stored by a
        // concurrent request in the meantime wins.
        if (HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache] == null)
          HttpContext.Current.Cache.Add(LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache, res, null, expTime, TimeSpan.Zero, CacheItemPriority.High, null);
      }
      else
      {
        res = (bool)HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache];
      }
      return res;

    }

    const int _trialDays         = 14;
    const int _extendedTrialDays = 14;

    /// <summary>
    /// Returns the number of evaluation days left; the result is cached for a few minutes.
    /// </summary>
    public static int ReturnEvaluationDaysLeft(string pHostUrl)
    {
        int res = 0;

        bool shouldRenew = HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_NoOfDaysLeft_Cache] == null;
        if (shouldRenew)
        {
            TrialChecker checker = new TrialChecker(Assembly.GetExecutingAssembly(), pHostUrl);
            bool isExpired = checker.Check();

            // The "0" format rounds to whole days: 3.6 days gives 4 and 3.4 gives 3. A past expiry
            // gives zero or a negative count.
            res = Convert.ToInt32(checker.ExpireTime.TotalDays.ToString("0"));

            DateTime expTime = DateTime.Now.AddMinutes(LicenseConsts._c_ZalneLix_CB_License_CacheTimeout);
            if (HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_NoOfDaysLeft_Cache] == null)
                HttpContext.Current.Cache.Add(LicenseConsts._c_ZalneLix_CB_License_NoOfDaysLeft_Cache, res, null, expTime, TimeSpan.Zero, CacheItemPriority.High, null);

        }
        else
        {
            res = (int)HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_NoOfDaysLeft_Cache];
        }
        return res;

    }




    /// <summary>
    /// Returns the list of licensed domains, regardless of the license type (per domain/per installation). For a per-installation license, the only domain available in this list will be the "master" domain.
    /// </summary>
    /// <returns>A dictionary, with the key being the domain name and the value the <see cref="InstallationStatus"/>.</returns>
    public static Dictionary<string, InstallationStatus> ReturnAllLicensedDomains()
    {
      Dictionary<string, InstallationStatus> res;

        bool shouldRenew = HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Domains_Cache] == null;
      if (shouldRenew)
      {
          RegisteredLicenseMonitorEx checker = new RegisteredLicenseMonitorEx();
          // The cache holds this dictionary by reference, so any caller that modifies the returned
          // dictionary modifies the cached copy for everyone.
          res = checker.RegisteredDomainsPairs; 

          DateTime expTime = DateTime.Now.AddMinutes(LicenseConsts._c_ZalneLix_CB_License_CacheTimeout);
          if (HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Domains_Cache] == null)
              HttpContext.Current.Cache.Add(LicenseConsts._c_ZalneLix_CB_License_Domains_Cache, res, null, expTime, TimeSpan.Zero, CacheItemPriority.High, null);

      }
      else
      {
          res = (Dictionary<string, InstallationStatus>)HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Domains_Cache];
      }
        return res;
    }

    /// <summary>
    /// domainName is looked up exactly as given, while the portal aliases below are lowercased
    /// first.
    /// </summary>
    public static bool IsDomainRegistered(string domainName)
    {
      Dictionary<string, InstallationStatus> domains      = ReturnAllLicensedDomains();
      Features                               feature      = ReturnLicenseFeatureType();

      // A listed domain decides the result directly, even when its status is not Licensed; aliases
      // are then not checked.
      if (domains.ContainsKey(domainName))
        return domains[domainName] == InstallationStatus.Licensed;    

      // The domain in question is not in the list.
      // Still, it might be a multi-domain portal, so we loop thru all its aliases
      PortalAliasController                             pac;
      PortalAliasCollection                             pcol;

      pac       = new PortalAliasController();
      pcol      = pac.GetPortalAliases();

      bool isRegistered = false;
      // For each alias for this portal
      foreach (System.Collections.DictionaryEntry key in pcol)
      {
        // No portal filter is applied. The first alias from GetPortalAliases found in the list
        // decides the result, whatever its status, and no alias found gives false.
        if (domains.ContainsKey((key.Value as PortalAliasInfo).HTTPAlias.ToLower()))
        {
           return domains[(key.Value as PortalAliasInfo).HTTPAlias.ToLower()] == InstallationStatus.Licensed;          
        }
      }
      return isRegistered;
    }

    public static Features ReturnLicenseFeatureType()
    {
        Features res = Features.PerDomain;

        bool shouldRenew = HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Feature_Cache] == null;
        if (shouldRenew)
        {

            // The feature type comes from the registered license, not from the trial, and is
            // cached like the other results.
            RegisteredLicenseMonitorEx checker = new RegisteredLicenseMonitorEx();
            res = checker.LicenseFeature;

            DateTime expTime = DateTime.Now.AddMinutes(LicenseConsts._c_ZalneLix_CB_License_CacheTimeout);
            if (HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Feature_Cache] == null)
                HttpContext.Current.Cache.Add(LicenseConsts._c_ZalneLix_CB_License_Feature_Cache, res, null, expTime, TimeSpan.Zero, CacheItemPriority.High, null);
            
        }
        else
        {
            res = (Features)HttpContext.Current.Cache[LicenseConsts._c_ZalneLix_CB_License_Feature_Cache];
        }
        return res;
    }
  }

  #endregion

  #region LicenseDomainsInfo

  /// <summary>
  /// XmlSerializer needs the public list field and the parameterless constructor.
  /// </summary>
  [Serializable()]
  public class LicenseDomainsInfo
  {
    [System.Xml.Serialization.XmlArray("Domains")]
    [System.Xml.Serialization.XmlArrayItem("Domain", typeof(LicenseDomain))]
    public List<LicenseDomain> _listDomains;
    public LicenseDomainsInfo()
    {
      _listDomains = new List<LicenseDomain>();
    }

    /// <summary>
    /// Matches on an exact, case-sensitive DomainAlias. An existing entry is updated in place, so
    /// the list keeps one entry per alias.
    /// </summary>
    public void AddEditDomain(string domainAlias, 
                              DateTime pLastDateCheck, 
                              string   pDomainStatus)
    {
        LicenseDomain ld = _listDomains.Find(p => p.DomainAlias == domainAlias);

        if (ld != null) //Edit
        {
            ld.DomainStatus = pDomainStatus;
            ld.LastDateCheck = pLastDateCheck;
        }
        else
        {
            LicenseDomain nld = new LicenseDomain();
            nld.DomainAlias = domainAlias;
            nld.LastDateCheck = pLastDateCheck;
            nld.DomainStatus = pDomainStatus;

            _listDomains.Add(nld);
        }
    }
  }

  /// <summary>
  /// Public settable properties let XmlSerializer write and read each entry.
  /// </summary>
  public class LicenseDomain
  {
    public string DomainAlias { get; set; }
    public DateTime LastDateCheck { get; set; }
    public string DomainStatus { get; set; }
  }
  #endregion

  #region LicenseKeyInfo

    /// <summary>
    /// Represents a license information
    /// </summary>
  [Serializable()]
  public class LicenseKeyInfo
  {
    /// <summary>
    /// Gets or sets the license key
    /// </summary>
    public string LicenseKey { get; set; }

    /// <summary>
    /// Gets or sets the license feature
    /// </summary>
    public Features LicenseFeature { get; set; }
  }

  #endregion  
}
