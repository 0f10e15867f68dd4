/*
 * Tests the article list module both through the started site and by driving its controls in
 * process. ListViewSite is the class fixture. It starts the built site once, finds the list
 * module's mid on the home page, and gives Get and a Post that sends the page's view state back
 * and can stop at a redirect. The HTTP tests edit templates and style sheets, choose them on the
 * settings pages, and check the files under the templates folder and the list page. The in-process
 * tests subclass the pager and settings controls to fill them by hand, and reach private members
 * by reflection.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Search;
using Xunit;
using ZalneLix.ContentBuilder;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>The built site served by the start, with the mid of the article list module.</summary>
    public sealed class ListViewSite : IDisposable
    {
        public readonly string Folder = BuiltSite.Folder;
        public readonly SiteHost Host;
        public readonly string Mid;

        public ListViewSite()
        {
            Host = BuiltSite.Start();
            // The mid is read from the home page row that names ZalneLix.CB.ListView. Without such
            // a row, Mid is empty and every URL built from it carries an empty mid.
            Mid = Regex.Match(Get("Default.aspx"), @"<tr><td>(\d+)</td><td>ZalneLix.CB.ListView</td>").Groups[1].Value;
        }

        /// <summary>
        /// Edited .tpl and .css files are saved here, and each module's style sheet copy goes under
        /// its temp folder.
        /// </summary>
        public string Templates { get { return Path.Combine(Folder, "DesktopModules", "ZalneLix.CB.ListView", "templates"); } }

        public string Get(string url)
        {
            using (var client = new WebClient())
                return client.DownloadString(Host.Url + url);
        }

        /// <summary>Posts the form of the page at url back to it, as a browser does; a settings page
        /// leaves for the module's own page, which needs SQL Server here, so that redirect is not followed.</summary>
        public string Post(string url, string page, string eventTarget, NameValueCollection fields, bool followRedirect = true)
        {
            // Only __VIEWSTATE is taken from the page, and it is empty if the page has none. Add
            // appends, so the caller's fields must not already hold these two keys.
            fields.Add("__VIEWSTATE", Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value);
            fields.Add("__EVENTTARGET", eventTarget);
            // UploadValues posts the fields form-encoded. The answer is the body of the final
            // page, or, with followRedirect false, the body of the redirect itself.
            using (var client = followRedirect ? new WebClient() : new StayingWebClient())
                return Encoding.UTF8.GetString(client.UploadValues(Host.Url + url, fields));
        }

        /// <summary>
        /// A WebClient whose requests stop at a redirect instead of following it.
        /// </summary>
        private class StayingWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = (HttpWebRequest)base.GetWebRequest(address);
                request.AllowAutoRedirect = false;
                return request;
            }
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    public class ArticleListTests : IClassFixture<ListViewSite>
    {
        private readonly ListViewSite _site;

        public ArticleListTests(ListViewSite site)
        {
            _site = site;
        }

        private string Control(string key)
        {
            // The same number serves as both tabid and mid.
            return "Default.aspx?tabid=" + _site.Mid + "&mid=" + _site.Mid + "&ctl=" + key;
        }

        [Fact]
        public void TemplateIsEditedSavedUnderItsNameAndChosenForTheList()
        {
            // A random name, so no other template is overwritten and the finally block removes
            // only this one.
            string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                string edit = Control("LVTemplateEdit") + "&CB_TEMPLATE_ID=default.tpl";
                string page = _site.Get(edit);
                Assert.Contains("[DATA]", page);
                // Saving follows the redirect; the page reached supplies the view state for the
                // choice posted to ManageTemplates below.
                string templates = _site.Post(edit, page, "CB_LVTemplateEdit$lnkUpdate", new NameValueCollection
                {
                    { "CB_LVTemplateEdit$txtTemplateName", name },
                    { "CB_LVTemplateEdit$txtMainTemplate$txtDesktopHTML", "<ol>[DATA]</ol>" },
                    { "CB_LVTemplateEdit$txtTemplate$txtDesktopHTML", "<li>[Title]</li>" },
                });
                // The .tpl file is XML: maintemplate holds the outer text and articleTemplate the
                // per-article text.
                XElement saved = XElement.Load(Path.Combine(_site.Templates, name + ".tpl"));
                Assert.Equal("<ol>[DATA]</ol>", saved.Element("maintemplate").Value);
                Assert.Equal("<li>[Title]</li>", saved.Element("articleTemplate").Value);

                // The choice is posted without following the redirect. The settings page then
                // shows it selected, and the list page loads it without the load error.
                _site.Post(Control("ManageTemplates"), templates, "CB_TemplatesSettings$lnkUpdate", new NameValueCollection { { "CB_TemplatesSettings$lbxTemplates", name + ".tpl" } }, false);
                Assert.Contains("<option selected=\"selected\" value=\"" + name + ".tpl\">", _site.Get(Control("ManageTemplates")));
                Assert.DoesNotContain("could not be loaded", _site.Get("Default.aspx?mid=" + _site.Mid));
            }
            finally
            {
                // Runs even when an assertion fails; File.Delete does nothing for a file that is
                // not there.
                File.Delete(Path.Combine(_site.Templates, name + ".tpl"));
            }
        }

        [Fact]
        public void TemplateNamedOutsideTheTemplatesFolderIsNotSaved()
        {
            string edit = Control("LVTemplateEdit");
            // A name with ../ would place the file one folder above templates.
            string after = _site.Post(edit, _site.Get(edit), "CB_LVTemplateEdit$lnkUpdate", new NameValueCollection
            {
                { "CB_LVTemplateEdit$txtTemplateName", "../outside" },
                { "CB_LVTemplateEdit$txtMainTemplate$txtDesktopHTML", "[DATA]" },
                { "CB_LVTemplateEdit$txtTemplate$txtDesktopHTML", "[Title]" },
            });
            Assert.False(File.Exists(Path.Combine(_site.Templates, "..", "outside.tpl")));
            // The form stays, with the error, instead of going back to the template list.
            Assert.Contains("The template could not be saved.", after);
        }

        [Fact]
        public void StyleSheetIsEditedChosenAndServedToTheListWithItsModuleId()
        {
            string name = "c" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Where the list serves this sheet for its module: templates/temp/<name>/<mid>.css.
            string css = Path.Combine(_site.Templates, "temp", name, _site.Mid + ".css");
            try
            {
                // %3Cnew%3E is <new> in URL encoding, which opens the form for a new sheet.
                string edit = Control("LVCssEdit") + "&CB_TEMPLATE_ID=%3Cnew%3E";
                string page = _site.Get(edit);
                // A new sheet starts from text that uses the __MODULE_ID placeholder.
                Assert.Contains("CBLVTitle__MODULE_ID", page);
                string sheets = _site.Post(edit, page, "CB_LVCssEdit$lnkUpdate", new NameValueCollection
                {
                    { "CB_LVCssEdit$txtTemplateName", name },
                    { "CB_LVCssEdit$txtCss", ".CBLVTitle__MODULE_ID { color: red; }" },
                });
                _site.Post(Control("ManageCss"), sheets, "CB_LVCssSettings$lnkUpdate", new NameValueCollection { { "CB_LVCssSettings$lbxTemplates", name + ".css" } }, false);

                // The list page links the module's copy, where the placeholder is replaced: with
                // mid 4, .CBLVTitle__MODULE_ID becomes .CBLVTitle_4.
                Assert.Contains("templates/temp/" + name + "/" + _site.Mid + ".css\" rel=\"stylesheet\"", _site.Get("Default.aspx?mid=" + _site.Mid));
                Assert.Equal(".CBLVTitle_" + _site.Mid + " { color: red; }", File.ReadAllText(css).Trim());

                // New text saved under the same name shows up in the copy once the list page is
                // served again, so the copy follows the saved sheet after its first write too.
                edit = Control("LVCssEdit") + "&CB_TEMPLATE_ID=" + name + ".css";
                _site.Post(edit, _site.Get(edit), "CB_LVCssEdit$lnkUpdate", new NameValueCollection
                {
                    { "CB_LVCssEdit$txtTemplateName", name },
                    { "CB_LVCssEdit$txtCss", ".CBLVTitle__MODULE_ID { color: blue; }" },
                });
                _site.Get("Default.aspx?mid=" + _site.Mid);
                Assert.Equal(".CBLVTitle_" + _site.Mid + " { color: blue; }", File.ReadAllText(css).Trim());
            }
            finally
            {
                // Removes the saved sheet and the whole temp folder for this name.
                File.Delete(Path.Combine(_site.Templates, name + ".css"));
                if (Directory.Exists(Path.GetDirectoryName(css)))
                    Directory.Delete(Path.GetDirectoryName(css), true);
            }
        }

        /// <summary>
        /// A CB_Pager given its own Panel and a Page run through ProcessRequest with the current
        /// context, so ShowPages can be called without a real request.
        /// </summary>
        public class Pager : CB_Pager
        {
            public Pager()
            {
                Panel = new Panel();
                Page = new Page();
                Page.ProcessRequest(System.Web.HttpContext.Current);
            }

            /// <summary>The pager's output: link texts with their CsPage, other text as it is.</summary>
            public string Show(int current, int total)
            {
                // Show writes each link as [text:CsPage] and each literal as its text. CsPage is
                // read only from the end of the URL and is empty otherwise. The current page
                // appears as bold literal text, not a link.
                CurrentPage = current;
                TotalPages = total;
                ShowPages();
                return string.Concat(Panel.Controls.Cast<Control>().Select(c => c is HyperLink
                    ? "[" + ((HyperLink)c).Text + ":" + Regex.Match(((HyperLink)c).NavigateUrl, @"CsPage=(\d+)$").Groups[1].Value + "]"
                    : ((Literal)c).Text));
            }

            /// <summary>
            /// The first control is the « link.
            /// </summary>
            public string FirstUrl { get { return ((HyperLink)Panel.Controls[0]).NavigateUrl; } }
        }

        [Fact]
        public void PagerLinksKeepTheQueryAndChangeOnlyThePage()
        {
            TestHttpContext.Run(() =>
            {
                // CsPage sits in the middle of the query here.
                TestHttpContext.Start("http://localhost/Default.aspx", "tabid=4&CsPage=1&mid=4");
                var pager = new Pager();
                // Page 2 of 12: « goes to 1, the window shows pages 1 to 10 with the current page
                // unlinked, then come dots and page 12, and » goes to 3.
                Assert.Equal("[&laquo;:1] [1:1] <b>2</b> [3:3] [4:4] [5:5] [6:6] [7:7] [8:8] [9:9] [10:10] ... [12:12] [&raquo;:3]", pager.Show(2, 12));
                // The link drops the old CsPage and adds the new one last, keeping tabid and mid
                // in their order.
                Assert.Equal("/Default.aspx?tabid=4&mid=4&CsPage=1", pager.FirstUrl);
            });
        }

        [Fact]
        public void PagerShowsOnlyTheRealPagesOfAShortListAndSkipsWithDotsInALongOne()
        {
            TestHttpContext.Run(() =>
            {
                TestHttpContext.Start();
                // Page 3 of 4: every page is listed, with no dots and no separate last-page link.
                Assert.Equal("[&laquo;:2] [1:1] [2:2] <b>3</b> [4:4]  [&raquo;:4]", new Pager().Show(3, 4));
                // Page 12 of 30: the ten-page window runs from 7, five before, to 16, four after,
                // with page 1 and page 30 outside the dots on each side.
                Assert.Equal("[&laquo;:11] [1:1] ... [7:7] [8:8] [9:9] [10:10] [11:11] <b>12</b> [13:13] [14:14] [15:15] [16:16] ... [30:30] [&raquo;:13]", new Pager().Show(12, 30));
            });
        }

        /// <summary>
        /// Creates the option controls with known values for module 990, so settings can be saved
        /// and loaded without a page.
        /// </summary>
        public class Options : CB_ArticlesTopOptions
        {
            public Options()
            {
                ModuleConfiguration = new ModuleInfo { ModuleID = 990, TabModuleID = 990 };
                txtMaxResults = new TextBox { Text = "5" };
                rblTopListSerachParams = new RadioButtonList();
                rblTopListSerachParams.Items.Add("Date");
                rblTopListSerachParams.Items.Add("Title");
                rblTopListSerachParams.SelectedValue = "Title";
                chblDescription = new CheckBoxList();
                chblDescription.Items.Add(new ListItem("short") { Selected = true });
                chblDescription.Items.Add("long");
                chblDescription.Items.Add(new ListItem("updated") { Selected = true });
                ddlFormatsDates = new DropDownList();
                ddlFormatsDates.Items.Add("d");
                ddlFormatsDates.Items.Add("D");
                ddlFormatsDates.SelectedValue = "D";
                rblImageLocation = new RadioButtonList();
                chbShowPager = new CheckBox();
                // Chained assignments make these fields share one CheckBox, and the text boxes
                // below share one TextBox; State reads none of them.
                chbCategoriesOnOff = chbNoOfArticlesOnOff = chbContentSharingOnOff = chbShowCatPath = chbShowCreatedDAte = new CheckBox();
                chbShowAuthorWithArticle = chbShowEditorsNoteOnOff = chbShortBioOnOff = cbhShowAllAsOnePage = chbShowTile = new CheckBox();
                txtApproveImage = txtFeatureImage = txtNewImage = txtPublishImage = txtRequiredAuthImage = new TextBox();
                txtReadMoreImage = new TextBox { Text = "more.gif" };
            }

            /// <summary>
            /// Joins the max results, search field, date format, pager flag, the Selected flag of
            /// each description item and the read-more image, separated by |.
            /// </summary>
            public string State
            {
                get
                {
                    return txtMaxResults.Text + "|" + rblTopListSerachParams.SelectedValue + "|" + ddlFormatsDates.SelectedValue + "|" + chbShowPager.Checked + "|"
                           + string.Join(",", chblDescription.Items.Cast<ListItem>().Select(i => i.Selected)) + "|" + txtReadMoreImage.Text;
                }
            }

            /// <summary>
            /// Blanks the values State reads but sets the pager box to true, so a load must set it
            /// back to the saved False.
            /// </summary>
            public void Clear()
            {
                txtMaxResults.Text = txtReadMoreImage.Text = "";
                rblTopListSerachParams.ClearSelection();
                ddlFormatsDates.ClearSelection();
                chbShowPager.Checked = true;
                chblDescription.ClearSelection();
            }
        }

        /// <summary>
        /// A settings control that uses the given Options as its list options and shares their
        /// module configuration, so LoadSettings writes into those same controls.
        /// </summary>
        public class ListSettings : CB_ArticlesSettings
        {
            public ListSettings(Options options)
            {
                ModuleConfiguration = options.ModuleConfiguration;
                ListOptions = options;
                FilterOptions = new CB_FiltersConfiguration();
            }
        }

        [Fact]
        public void ListSettingsAreSavedAndLoadedBackIntoTheirFields()
        {
            var options = new Options();
            // The description list is stored as each item's Selected flag followed by a semicolon:
            // short, long and updated give True;False;True;.
            options.UpdateSetting();
            Assert.Equal("True;False;True;", new ModuleController().GetModuleSettings(990)["TOP_LIST_DESCRIPTION"]);

            options.Clear();
            // Loading restores every value set in the constructor, including the unchecked pager
            // box.
            new ListSettings(options).LoadSettings();
            Assert.Equal("5|Title|D|False|True,False,True|more.gif", options.State);
        }

        /// <summary>The article editor hides the approved box from an editor who is no administrator.</summary>
        [Fact]
        public void EditorWhoIsNoAdministratorGetsNoApprovedBox()
        {
            TestHttpContext.Run(() =>
            {
                HttpContext context = TestHttpContext.Start();
                context.User = new GenericPrincipal(new GenericIdentity("editor"), new string[0]);
                // The editor has no roles, and the portal names Administrators as its
                // administrator role.
                context.Items["PortalSettings"] = new PortalSettings { AdministratorRoleName = "Administrators" };
                var edit = new CB_ContentEdit();
                var approved = new CheckBox();
                // The checkbox field and the visibility method are private, so the test reaches
                // them by reflection.
                typeof(CB_ContentEdit).GetField("chbApproved", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(edit, approved);

                typeof(CB_ContentEdit).GetMethod("SetApprovedCheckboxVisibility", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, null);

                Assert.False(approved.Visible);
            });
        }

        /// <summary>
        /// A filter's category tree saves what it was last set to show checked: a second tree of the
        /// same root in the session (another module's preset) does not get the first one's categories.
        /// </summary>
        [Fact]
        public void CategoryTreeSavesTheCategoriesItWasSetToShow()
        {
            TestHttpContext.Run(() =>
            {
                HttpContext context = TestHttpContext.Start();
                SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));

                // Both trees share root 7. The first is set to show 5 and 12, the second only 40,
                // and the second must keep its own set.
                new CB_CategoriesTree { Page = new Page(), RootId = 7, CategoriesString = ":5::12:" };
                var second = new CB_CategoriesTree { Page = new Page(), RootId = 7, CategoriesString = ":40:" };

                Assert.Equal(":40:", second.CategoriesString);
            });
        }

        [Fact]
        public void SearchIndexingByTheManifestsControllerNeedsALiveFullViewModule()
        {
            // The package manifest sits three folders above the test binaries, and its ListView
            // entry names the controller class. GetType throws if that type cannot be found.
            string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "001_ZalneLixContentBuilder", "ZalneLix.CB.dnn");
            string controller = XDocument.Load(manifest).Descendants("desktopModule")
                .Single(m => (string)m.Element("moduleName") == "ZalneLix.CB.ListView").Element("businessControllerClass").Value;
            var searchable = (ISearchable)Activator.CreateInstance(Type.GetType(controller, true));

            var list = new ModuleInfo { ModuleID = 991, PortalID = 991 };
            // No FullView module has been added to portal 991, so module 991 yields no items.
            Assert.Equal(0, searchable.GetSearchItems(list).Count);
            // A FullView module in the same portal that is marked deleted still yields no items.
            new ModuleController().AddModule(new ModuleInfo { ModuleID = 992, PortalID = 991, FriendlyName = "ZalneLix.CB.FullView", IsDeleted = true });
            Assert.Equal(0, searchable.GetSearchItems(list).Count);
        }
    }
}
