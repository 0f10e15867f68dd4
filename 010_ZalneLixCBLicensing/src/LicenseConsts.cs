/*
 * Shared constants: the license cache lifetime, the application-cache keys under which
 * LicenseTools stores each license result, and a license key file name.
 */
namespace ZalneLix.CB.Licensing
{
  public abstract class LicenseConsts
  {
      /// <summary>
      /// Value is in minutes; LicenseTools adds it to DateTime.Now to set an absolute expiry.
      /// </summary>
      public const int _c_ZalneLix_CB_License_CacheTimeout		                = 15; //15 Mins Cache
      public const string _c_ZALNELIX_CB_TabsPortalAlias_Cache = "ZALNELIX_CB_TabsPortalAlias_Cache";
      public const string _c_ZalneLix_CB_License_IsExpired_Cache = "ZalneLix_CB_License_IsExpired_Cache";
      public const string _c_ZalneLix_CB_License_Domains_Cache = "ZalneLix_CB_License_Domains_Cache";
      public const string _c_ZalneLix_CB_License_NoOfDaysLeft_Cache = "ZalneLix_CB_License_NoOfDaysLeft_Cache";

      public const string _c_LicenseKeyFileName = "CBlic.rgv";

      public const string _c_ZalneLix_CB_License_Feature_Cache = "ZalneLix_CB_License_Feature_Cache";

  }
}
