// Stand-in for the licence client ZalneLix.Fusion.LS.Client and its licence server, which can't
// be had. It always refuses: a trial is always over, no key or domain is ever valid, and no
// feature is ever licensed.
using System;
using System.Reflection;
using ZalneLix.Fusion.LS.Client.LicService;

namespace ZalneLix.Fusion.LS.Client.LicService
{
    public enum InstallationStatus
    {
        Unlicensed,
        Licensed,
        InstallationValid,
        InstallationSuspended,
        InstallationLimitExceeded,
    }
}

namespace ZalneLix.Fusion.LS.Client
{
    public class TrialChecker
    {
        public TrialChecker(Assembly assembly, string hostUrl) { }

        /// <summary>Time left in the trial: none.</summary>
        public TimeSpan ExpireTime { get { return TimeSpan.Zero; } }

        /// <summary>True when the trial is over, which it always is.</summary>
        public bool Check() { return true; }
    }

    public class LicenseUtility
    {
        public LicenseUtility(Assembly assembly, string licenseKey, string domain) { }

        public InstallationStatus GetInstallationStatus() { return InstallationStatus.Unlicensed; }

        public bool FeatureLicensed(string licenseKey, int feature) { return false; }

        /// <summary>No registration server is reached: there is no address to register at.</summary>
        public string GetApplicationRegistrationUrl() { return string.Empty; }

        /// <summary>Whether the installation is valid: it never is.</summary>
        public bool InstallationIsValid() { return false; }

        /// <summary>No download server is reached: there is no address to download from.</summary>
        public string GetApplicationDownloadUrl() { return string.Empty; }
    }
}
