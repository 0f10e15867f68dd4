using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.BAL;
using ZalneLix.ContentBuilder.UserControls;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>The built site, served once for the tests of the article view's controls (module 3, the full view).</summary>
    public sealed class FullViewSite : IDisposable
    {
        public readonly string Dir = BuiltSite.Folder;
        public readonly SiteHost Host;

        public FullViewSite()
        {
            Host = BuiltSite.Start();
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    public class ArticleViewTests : IClassFixture<FullViewSite>
    {
        private readonly FullViewSite _site;

        public ArticleViewTests(FullViewSite site)
        {
            _site = site;
        }

        /// <summary>A browser session: keeps the session cookie and posts a page's form back with its hidden fields.</summary>
        private class Browser : WebClient
        {
            private readonly CookieContainer _cookies = new CookieContainer();
            private readonly string _root;

            public Browser(string root)
            {
                _root = root;
            }

            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = (HttpWebRequest)base.GetWebRequest(address);
                request.CookieContainer = _cookies;
                request.AllowAutoRedirect = FollowRedirects;
                return request;
            }

            /// <summary>Off where a settings page leaves for the module's own page, which needs SQL Server here.</summary>
            public bool FollowRedirects = true;

            public string Open(string query)
            {
                return DownloadString(_root + "Default.aspx?" + query);
            }

            public string Post(string page, NameValueCollection fields)
            {
                foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    if (fields[hidden.Groups[1].Value] == null)
                        fields[hidden.Groups[1].Value] = HttpUtility.HtmlDecode(hidden.Groups[2].Value);
                string action = HttpUtility.HtmlDecode(Regex.Match(page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
                return Encoding.UTF8.GetString(UploadValues(new Uri(new Uri(_root), action), fields));
            }

            public string Cookies
            {
                get { return _cookies.GetCookieHeader(new Uri(_root)); }
            }
        }

        [Fact]
        public void FullViewSettingsKeepTheChosenTemplates()
        {
            using (var browser = new Browser(_site.Host.Url))
            {
                string page = browser.Open("mid=3&ctl=CB_FVSettings");
                browser.FollowRedirects = false;
                browser.Post(page, new NameValueCollection
                {
                    { "CB_FVSettings$lbxTemplates", "default.tpl" },
                    { "CB_FVSettings$_rblShowRelatedTemplatesList", "Template" },
                    { "CB_FVSettings$lbxRelatedTemplates", "default.tpl" },
                    { "__EVENTTARGET", "CB_FVSettings$lnkUpdate" },
                });

                browser.FollowRedirects = true;
                string reopened = browser.Open("mid=3&ctl=CB_FVSettings");
                Assert.Equal(2, Regex.Matches(reopened, "<option selected=\"selected\" value=\"default.tpl\">").Count);
                Assert.Contains("value=\"Template\" checked=\"checked\"", reopened);
            }
        }

        /// <summary>"Add" opens the editor on module.css; saving writes CommentsTemplates/NAME.css, which the style
        /// list then offers and keeps chosen; its Update returns to the page the list was opened from.</summary>
        [Fact]
        public void NewStyleSheetIsSavedListedAndChosen()
        {
            string saved = Path.Combine(_site.Dir, "DesktopModules", "ZalneLix.CB.FullView", "CommentsTemplates", "test-style.css");
            try
            {
                using (var browser = new Browser(_site.Host.Url))
                {
                    browser.Headers[HttpRequestHeader.Referer] = _site.Host.Url + "Default.aspx";
                    string list = browser.Open("mid=3&ctl=CB_FVCssSettings");
                    string editor = browser.Post(list, new NameValueCollection { { "__EVENTTARGET", "CB_FVCssSettings$btnAddTemplate" } });
                    Assert.Contains(".CBLVTitle__MODULE_ID", editor);

                    list = browser.Post(editor, new NameValueCollection
                    {
                        { "CB_FVCssEdit$txtTemplateName", "test-style" },
                        { "CB_FVCssEdit$txtCss", ".CBLVTitle__MODULE_ID { color: navy; }" },
                        { "__EVENTTARGET", "CB_FVCssEdit$lnkUpdate" },
                    });
                    Assert.Contains("<option value=\"test-style.css\">", list);
                    Assert.Equal(".CBLVTitle__MODULE_ID { color: navy; }", File.ReadAllText(saved).Trim());

                    browser.Post(list, new NameValueCollection { { "CB_FVCssSettings$lbxTemplates", "test-style.css" }, { "__EVENTTARGET", "CB_FVCssSettings$lnkUpdate" } });
                    Assert.Contains("<option selected=\"selected\" value=\"test-style.css\">", browser.Open("mid=3&ctl=CB_FVCssSettings"));
                }
            }
            finally
            {
                File.Delete(saved);
            }
        }

        /// <summary>A comment posts through the comments callback: one with its text empty is not saved and its
        /// form comes back as typed; a complete one goes to the database (absent here: the callback's error).</summary>
        [Fact]
        public void CommentIsSavedOnlyWithTitleNameAndText()
        {
            using (var browser = new Browser(_site.Host.Url))
            {
                Func<string, string> post = body => Encoding.UTF8.GetString(browser.UploadValues(_site.Host.Url + "Default.aspx?mid=3&ctl=CB_Comments&ArticleID=5", new NameValueCollection
                {
                    { "__VIEWSTATE", "" },
                    { "__CALLBACKID", "CB_Comments$CommentsCallback" },
                    { "__CALLBACKPARAM", "<CommentTitle>Hello</CommentTitle><CommentAuthorName>Ann</CommentAuthorName><CommentBody>" + body + "</CommentBody>" },
                }));

                string notSaved = post("");
                Assert.StartsWith("0|", notSaved);
                Assert.Contains("value=\"Hello\" name=\"CB_Comments$CommentTitle\"", notSaved);
                Assert.Contains("value=\"Ann\" name=\"CB_Comments$CommentAuthorName\"", notSaved);

                Assert.StartsWith("eSystem.Data.SqlClient.SqlException", post("Nice article"));
            }
        }

        [Fact]
        public void EmailToAFriendShowsItsOwnErrorWhenItCannotSend()
        {
            using (var browser = new Browser(_site.Host.Url))
            {
                string page = browser.Open("mid=3&ctl=CB_EmailPageLink");
                string sent = browser.Post(page, new NameValueCollection
                {
                    { "CB_EmailPageLink$snpEmailPageLink$txtEmailAddress", "friend@localhost" },
                    { "CB_EmailPageLink$snpEmailPageLink$btnSendEmail", "Send" },
                });
                Assert.Contains("<span id=\"CB_EmailPageLink_snpEmailPageLink_lblError\">The e-mail could not be sent.", sent);
            }
        }

        /// <summary>A vote is remembered in the RATING&lt;id&gt; cookie, which stops a second vote on the article.</summary>
        [Fact]
        public void VoteMarksTheArticleAsRated()
        {
            using (var browser = new Browser(_site.Host.Url))
            {
                string page = browser.Open("mid=3&ctl=CB_ContentRate&ArticleID=5");
                Assert.Contains("images/ratebar.gif", page);
                var error = Assert.Throws<WebException>(() => browser.Post(page, new NameValueCollection { { "__EVENTTARGET", "CB_ContentRate$btnRate4" } }));
                Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
                Assert.Contains("RATING5=1", browser.Cookies);
            }
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        [Fact]
        public void VideoUrlsOfYouTubeAndVimeoBecomeTheirPlayers()
        {
            TestHttpContext.Run(() =>
            {
                var view = new CB_ArticleViewXml();
                var player = new Literal();
                Set(view, "_litPlayer", player);
                Func<string, string> play = url => { Call(view, "runVideoFromUrl", new ZalneLix_CB_VideosInfo { VideoUrl = url }); return player.Text; };

                Assert.Contains("<embed src='http://www.youtube.com/v/dQw4w9WgXcQ&hl=en&fs=1'", play("http://www.youtube.com/watch?v=dQw4w9WgXcQ&feature=related"));
                Assert.Contains("<iframe src=\"http://player.vimeo.com/video/1234567?title=0&amp;byline=0&amp;portrait=0\"", play("https://vimeo.com/1234567"));
                Assert.Contains("<embed src='http://example.com/clip.swf'", play("example.com/clip.swf"));
            });
        }

        /// <summary>A comment's date reads as the time since, in the comments' own words: weeks under a month, then months.</summary>
        [Fact]
        public void CommentDatesReadAsWeeksThenMonthsAgo()
        {
            // A file path, as the host's resource lookup takes one: relative, since a rooted one reads as virtual.
            string resources = Uri.UnescapeDataString(new Uri(Environment.CurrentDirectory + "/").MakeRelativeUri(new Uri(Path.GetFullPath(Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "009_ZalneLixContentBuilder", "src", "App_LocalResources", "CB_CommentsEx.ascx")))).ToString());
            Assert.Equal("2 weeks ago", Utils.ToTimeSinceString(DateTime.Now.AddDays(-20), resources));
            Assert.Equal("3 months ago", Utils.ToTimeSinceString(DateTime.Now.AddDays(-95), resources));
        }

        /// <summary>Each row fills the row template, each filled row takes the next [DATA] of a copy of the main
        /// template, unknown tokens go, and "read more" leads to the article or to the outside link, the
        /// article's with the image its resources name, shipped beside the control.</summary>
        [Fact]
        public void RelatedContentTemplateTokensAreReplacedRowByRow()
        {
            Environment.SetEnvironmentVariable("CB_TEST_SITE", _site.Dir);
            TestHttpContext.Run(() =>
            {
                HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
                string site = Environment.GetEnvironmentVariable("CB_TEST_SITE");
                var related = new CB_RelatedArticles { Page = new Page(), AppRelativeVirtualPath = "~/DesktopModules/ZalneLix.CB.FullView/UserControls/CB_RelatedArticles.ascx" };
                string resources = Path.Combine("DesktopModules", "ZalneLix.CB.FullView", "UserControls", "App_LocalResources");
                Directory.CreateDirectory(Path.Combine(HttpRuntime.AppDomainAppPath, resources));
                File.Copy(Path.Combine(site, resources, "CB_RelatedArticles.ascx.resx"), Path.Combine(HttpRuntime.AppDomainAppPath, resources, "CB_RelatedArticles.ascx.resx"), true);
                Set(related, "mainTemplate", "<ul class=\"r__MODULE_ID\">[DATA]</ul>");
                Set(related, "commentTemplate", "<li>[RelatedTitle][RelatedDescription][ReadMore][Author]</li>");
                var rows = new DataTable();
                foreach (string column in new[] { "RelatedTitle", "RelatedDescription", "Image", "Url" })
                    rows.Columns.Add(column);
                rows.Columns.Add("ArticleID", typeof(int));
                rows.Rows.Add("Inside", "One of ours", "", "", 7);
                rows.Rows.Add("Outside", "Elsewhere", "", "http://127.0.0.1/page", -1);

                string html = (string)Call(related, "buildXmlData", rows);

                Assert.Equal(2, Regex.Matches(html, "<ul class=\"r__MODULE_ID\">").Count);
                Assert.Contains("<div class=\"art-title\" >Inside</div><div class=\"small-desc\">One of ours</div><a class=\"read-more\" href=\"", html);
                Assert.Matches("href=\"[^\"]*ArticleID=7", html);
                Assert.Contains("<a class=\"read-more\" href=\"http://127.0.0.1/page\">", html);
                Assert.DoesNotContain("[", html);
                string image = Regex.Match(html, "<img border=\"0\" src=\"/([^\"]+)\"").Groups[1].Value;
                Assert.True(File.Exists(Path.Combine(site, image)), image);

                // An image whose file is gone leaves its token empty.
                rows.Rows[0]["Image"] = "fileid=3";
                Assert.Equal("<li></li>", (string)Call(related, "ProcessTemplate", "<li>[Image]</li>", new ArrayList { "[Image]" }, rows.Rows[0]));
            });
        }

        /// <summary>The article view's title shows an ordinary article's own image (saved from the site root with
        /// backslashes) beside the store's image; a store item's own image is left to the store's view.</summary>
        [Fact]
        public void ArticleViewShowsTheArticlesOwnImage()
        {
            var title = new ZalneLix.ContentBuilder.SCSTools.SCSToolXML();
            title.LoadXSL(Path.Combine(_site.Dir, "DesktopModules", "ZalneLix.CB.FullView", "XmlXsl", "CB_ArticleView.xsl"));

            title.LoadXML("<ROOT><row ArticleID=\"7\" Title=\"Seven\" IsStoreItem=\"0\" Image=\"\\Portals\\0\\ZalneLix_CB\\StoreProducts\\product_7.png\" /></ROOT>");
            Assert.Contains("<img src=\"/Portals/0/ZalneLix_CB/StoreProducts/product_7.png\"", title.Transformation());

            title.LoadXML("<ROOT><row ArticleID=\"8\" Title=\"Eight\" IsStoreItem=\"1\" Image=\"\\Portals\\0\\x.png\" ImageUrl=\"\" /></ROOT>");
            Assert.DoesNotContain("<img", title.Transformation());
        }

        /// <summary>The single view options' "Sort by" choice is what the list is sorted by, ascending, as a header link sets it.</summary>
        [Fact]
        public void SortByChoiceSortsTheList()
        {
            var options = new CB_SingleViewOptions();
            var choice = new DropDownList();
            choice.Items.Add("Title");
            choice.Items.Add("CreatedDate");
            choice.SelectedValue = "CreatedDate";

            // The list it rebinds comes from SQL Server, which is not here.
            Record.Exception(() => options.SortBySelectedIndexChanged(choice, EventArgs.Empty));

            var state = (StateBag)typeof(Control).GetProperty("ViewState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
            Assert.Equal("CreatedDate ASC", state["SortExpression"] + " " + state["SortOrder"]);
        }

        /// <summary>[Page Break] and [PageBreak] split the single view's body into pages with a pager; empty
        /// pieces get no page but count in the "of N"; a body without breaks stays one page.</summary>
        [Fact]
        public void PageBreaksSplitTheSingleViewIntoPages()
        {
            TestHttpContext.Run(() =>
            {
                TestHttpContext.Start();
                var view = new CB_SingleViewXml { Page = new Page() };
                var content = new PlaceHolder();
                Set(view, "plhMultipageContent", content);

                Assert.True((bool)Call(view, "InstantiateMultiPage", "One[Page Break]Two[PageBreak][PageBreak]Three", false));
                var pages = (MultiPage)content.Controls[0];
                Assert.Equal(3, pages.PageViews.Count);
                Assert.Equal("Two", ((Label)pages.PageViews[1].Controls[0]).Text);
                Assert.Contains("Page 2 of 4", ((Literal)pages.PageViews[1].Controls[1]).Text);

                Assert.False((bool)Call(view, "InstantiateMultiPage", "One page only", false));
                Assert.False((bool)Call(view, "InstantiateMultiPage", "One[Page Break]Two", true));
            });
        }
    }
}
