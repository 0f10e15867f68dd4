/*
 * Checks the licensing library directly, with no running site: the evaluation-expiry check under a
 * test HTTP context and its cache, how the domain list adds and edits entries, and how a domain
 * record encrypts stored values and decrypts them when read.
 */
using System;
using Xunit;
using ZalneLix.CB.Licensing;

namespace ZalneLix.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void TrialIsReportedExpiredThroughTheLicenceClient()
        {
            TestHttpContext.Run(() =>
            {
                var context = TestHttpContext.Start();
                // Removing the cached flag first makes IsEvaluationExpired work out the answer
                // itself instead of returning an earlier cached result; afterwards the cache holds
                // true.
                context.Cache.Remove(LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache);

                Assert.True(LicenseTools.IsEvaluationExpired("localhost"));
                Assert.Equal(true, context.Cache[LicenseConsts._c_ZalneLix_CB_License_IsExpired_Cache]);
            });
        }

        [Fact]
        public void AddEditDomainAddsNewAliasesAndEditsKnownOnes()
        {
            var domains = new LicenseDomainsInfo();
            var first = new DateTime(2026, 1, 1);
            var later = new DateTime(2026, 2, 1);

            // The third call names an alias already in the list, so it replaces that entry's date
            // and status instead of adding a third entry.
            domains.AddEditDomain("a.example", first, "Unlicensed");
            domains.AddEditDomain("b.example", first, "Unlicensed");
            domains.AddEditDomain("a.example", later, "Licensed");

            Assert.Equal(2, domains._listDomains.Count);
            var edited = domains._listDomains.Find(d => d.DomainAlias == "a.example");
            Assert.Equal("Licensed", edited.DomainStatus);
            Assert.Equal(later, edited.LastDateCheck);
        }

        [Fact]
        public void DomainRecordValuesAreStoredEncryptedAndReadBackDecrypted()
        {
            TestHttpContext.Run(() =>
            {
                // With EncryptInput on, the setters store encrypted text, so Domain no longer
                // equals the input, and the Decrypted properties give back the original values.
                var info = new ZalneLix_CB_LicenseDomainsInfo { EncryptInput = true };
                info.Domain = "shop.example";
                info.LastCheck = "1/2/2026 10:00:00 AM";
                info.DomainStatus = "Licensed";

                Assert.NotEqual("shop.example", info.Domain);
                Assert.Equal("shop.example", info.DecryptedDomain);
                Assert.Equal("1/2/2026 10:00:00 AM", info.DecryptedDomainLastCheck);
                Assert.Equal("Licensed", info.DecryptedDomainDomainStatus);
            });
        }
    }
}
