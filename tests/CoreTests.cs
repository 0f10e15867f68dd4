/*
 * Checks pieces of the content builder and the store that need no served site: reading and
 * rewriting an article template's XML, the order of settings, image resizing, credit card checks,
 * role lookups and the configured data provider. The role and provider tests run their calls
 * inside TestHttpContext.Run, and the image test works in a temp folder of its own. No test
 * depends on another's state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.IO;
using Xunit;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// The template has one role, one tab with ID 7, and columns with ids 4 and 9; the round
        /// trip below expects these ids to come back changed.
        /// </summary>
        private const string Template =
            "<template name=\"News\" description=\"Plain news\">" +
            "<roles><role RoleName=\"Editors\" RoleId=\"5\" PortalId=\"0\" /></roles>" +
            "<tabs><tab name=\"Main\" ID=\"7\" guid=\"g-main\"><columns>" +
            "<column id=\"4\" name=\"Title\" type=\"TextBox\" defaultValue=\"\" />" +
            "<column id=\"9\" name=\"Photo\" type=\"Image\" defaultValue=\"none.png\" width=\"120\" height=\"80\" />" +
            "</columns></tab></tabs></template>";

        [Fact]
        public void ArticleTemplateIsReadAndWrittenBackWithRenumberedIds()
        {
            var template = new ArticleTemplateXML(Template);
            Assert.Equal("News", template.Name);
            Assert.Equal("Editors", ((ArticleTemplateXMLRole)template.Roles[0]).RoleName);
            var tab = (ArticleTemplateXMLTab)template.Tabs[0];
            var photo = (ArticleTemplateXMLColumn)tab.Columns[1];
            Assert.Equal("120", photo.Width);

            // Reading template.XML back gives the tab ID 1 instead of 7 and the columns 1 and 2
            // instead of 4 and 9. The guid, the description and the default value stay as they
            // were.
            var again = new ArticleTemplateXML(template.XML);
            var tabAgain = (ArticleTemplateXMLTab)again.Tabs[0];
            Assert.Equal("Plain news", again.Description);
            Assert.Equal(1, tabAgain.ID);
            Assert.Equal("g-main", tabAgain.Guid);
            Assert.Equal(new[] { 1, 2 }, new[] { ((ArticleTemplateXMLColumn)tabAgain.Columns[0]).ID, ((ArticleTemplateXMLColumn)tabAgain.Columns[1]).ID });
            Assert.Equal("none.png", ((ArticleTemplateXMLColumn)tabAgain.Columns[1]).DefaultValue);

            // A template element with its name alone reads as a template without a description.
            Assert.Null(new ArticleTemplateXML("<template name=\"News\"><roles /><tabs /></template>").Description);
        }

        [Fact]
        public void SettingsSortNumericallyWithEmptyValuesLast()
        {
            // Values sort as numbers: "1", then "9", then "10", although a string sort would put
            // "10" before "9". The empty value of "b" goes last, giving d,c,a,b.
            var list = new ArrayList { new SettingsObject("a", "10"), new SettingsObject("b", ""), new SettingsObject("c", "9"), new SettingsObject("d", "1") };
            list.Sort(new SettingsComparer());
            Assert.Equal("d,c,a,b", string.Join(",", list.ToArray().Select(o => ((SettingsObject)o).Key)));
        }

        [Fact]
        public void ResizedImageKeepsItsAspectRatioUnlessStretched()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cb-media-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "source.png");
            using (var bitmap = new Bitmap(400, 200))
                bitmap.Save(source, System.Drawing.Imaging.ImageFormat.Png);

            // A 400×200 source in a 100×100 box: fitting keeps the 2:1 ratio, so it becomes
            // 100×50; stretching fills the box at 100×100.
            string fitted = MediaUtils.ResizeImage(Path.Combine(dir, "fit.jpg"), source, 100, 100, false);
            string stretched = MediaUtils.ResizeImage(Path.Combine(dir, "stretch.jpg"), source, 100, 100, true);

            using (var image = Image.FromFile(fitted))
                Assert.Equal(new Size(100, 50), image.Size);
            using (var image = Image.FromFile(stretched))
                Assert.Equal(new Size(100, 100), image.Size);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CreditCardsPassOnlyWithAValidChecksumAndTheirTypesPattern()
        {
            string message;
            // 4111111111111111 passes the checksum and Visa's pattern but not MasterCard's.
            // Changing its last digit to 2 fails the checksum, which sets the message "Invalid
            // Credit Card Number".
            Assert.True(CreditCardValidator.ValidateCreditCardNumber("4111111111111111", StoreConsts.CreditCardTypes.Visa, out message));
            Assert.False(CreditCardValidator.ValidateCreditCardNumber("4111111111111111", StoreConsts.CreditCardTypes.MasterCard, out message));
            Assert.False(CreditCardValidator.ValidateCreditCardNumber("4111111111111112", StoreConsts.CreditCardTypes.Visa, out message));
            Assert.Equal("Invalid Credit Card Number", message);
            // An empty number fails the checksum step on its own, with its own message.
            Assert.False(CreditCardValidator.LuhnAlgorithm("", out message));
            Assert.Equal("credit card number can't be null!", message);
        }

        [Fact]
        public void RolePermissionsMatchAnyOfTheUsersRolesAndAnonymousMatchesAll()
        {
            TestHttpContext.Run(() =>
            {
                // In the test context, user 2 of portal 0 has roles 5 and 6, each followed by ";".
                // A permission list passes if it shares any id with these, and "-1;" passes as
                // well. "host" counts as superuser and user 2 does not.
                Assert.Equal("5;6;", Utils.ReturnUserRoleIds(0, 2));
                Assert.True(Utils.IsUserInRoles("7;6;", 0, 2));
                Assert.False(Utils.IsUserInRoles("7;0;", 0, 2));
                Assert.True(Utils.IsUserInRoles("-1;", 0, 2));
                Assert.True(Utils.UserIsSuperUser(0, "host"));
                Assert.False(Utils.UserIsSuperUser(0, 2));
            });
        }

        [Fact]
        public void DataProviderIsTheConfiguredSqlProviderWithQualifierAndOwner()
        {
            TestHttpContext.Run(() =>
            {
                // The provider comes from the settings the test context runs with, so these values
                // must match them.
                var provider = Assert.IsType<SqlDataProvider>(DataProvider.Instance());
                Assert.Equal("test_", provider.ObjectQualifier);
                Assert.Equal("dbo.", provider.DatabaseOwner);
                Assert.Contains("Initial Catalog=dnn", provider.ConnectionString);
            });
        }
    }
}
