using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>The admin controls as the start serves them from the built site.</summary>
    public class AdminTests : IClassFixture<AdminTests.Site>
    {
        public class Site : IDisposable
        {
            public readonly string Dir = BuiltSite.Folder;
            public readonly SiteHost Host;

            public Site()
            {
                Host = BuiltSite.Start();
            }

            public void Dispose()
            {
                Host.Dispose();
            }
        }

        private readonly Site _site;

        public AdminTests(Site site)
        {
            _site = site;
        }

        private string Get(string query)
        {
            using (var client = new WebClient())
                return client.DownloadString(_site.Host.Url + "Default.aspx?" + query);
        }

        /// <summary>Posts the page's form back with these fields, as a click on the control named by target; gives the status.</summary>
        private HttpStatusCode Post(string query, string page, string target, NameValueCollection fields)
        {
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                fields[hidden.Groups[1].Value] = HttpUtility.HtmlDecode(hidden.Groups[2].Value);
            fields["__EVENTTARGET"] = target;
            var request = (HttpWebRequest)WebRequest.Create(_site.Host.Url + "Default.aspx?" + query);
            request.Method = "POST";
            request.AllowAutoRedirect = false;
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] body = Encoding.ASCII.GetBytes(string.Join("&", Array.ConvertAll(fields.AllKeys, k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(fields[k]))));
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
                return response.StatusCode;
        }

        [Fact]
        public void CommentTemplateIsSavedAsATplFileAndLoadedBackIntoTheForm()
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(_site.Dir, "DesktopModules", "ZalneLix.CB.FullView", "CommentsTemplates", name + ".tpl");
            const string edit = "mid=1&ctl=CommentTemplateEdit", form = "ZalneLix_CB_CommentTemplateEdit$";
            try
            {
                HttpStatusCode status = Post(edit, Get(edit), form + "lnkUpdate", new NameValueCollection
                {
                    { form + "txtTemplateName", name },
                    { form + "txtMainTemplate$txtDesktopHTML", "<ul>[DATA]</ul>" },
                    { form + "txtTemplate$txtDesktopHTML", "<li>[CommentTitle]</li>" },
                    { form + "txtPageSize", "5" },
                    { form + "chkPagingEnabled", "on" },
                });
                Assert.Equal(HttpStatusCode.Redirect, status);
                Assert.True(File.Exists(file));

                string page = Get(edit + "&CB_TEMPLATE_ID=" + name + ".tpl");
                Assert.Contains("value=\"" + name + "\"", page);
                Assert.Contains("&lt;li&gt;[CommentTitle]&lt;/li&gt;</textarea>", page);
                Assert.Matches("value=\"5\"[^>]*txtPageSize", page);
                Assert.Matches("chkPagingEnabled\" checked", page);

                // A template written without the paging flag opens with paging off.
                File.WriteAllText(file, "<template><maintemplate>[DATA]</maintemplate><commentTemplate>x</commentTemplate><pageSize>5</pageSize></template>");
                Assert.DoesNotMatch("chkPagingEnabled\" checked", Get(edit + "&CB_TEMPLATE_ID=" + name + ".tpl"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>A template name is a file name inside the templates folder: one reaching out of it is refused.</summary>
        [Fact]
        public void TemplateOutsideTheTemplatesFolderIsNotLoaded()
        {
            string page = Get("mid=1&ctl=CommentTemplateEdit&CB_TEMPLATE_ID=..%5C..%5Cweb.config");

            Assert.Contains("The template could not be loaded.", page);
            Assert.DoesNotContain("dotnetnuke", page);
        }

        /// <summary>The authors browser's settings are kept as its module settings; a character count that is no number is kept empty.</summary>
        [Fact]
        public void AuthorsBrowserSettingsAreKeptAndShownAgain()
        {
            const string options = "mid=4&ctl=ModuleOptions";
            HttpStatusCode status = Post(options, Get(options), "Settings$lnkUpdate", new NameValueCollection
            {
                { "Settings$txtWidth", "640px" },
                { "Settings$txtHeight", "320" },
                { "Settings$txtPageSize", "20" },
                { "Settings$rblSearchOperator", "AND" },
                { "Settings$chkEmail", "on" },
                { "Settings$txtEmail", "abc" },
                { "Settings$txtLastName", "12" },
                { "Settings$chksf2_Title", "on" },
            });
            Assert.Equal(HttpStatusCode.Redirect, status);

            string page = Get(options);
            Assert.Contains("value=\"640px\"", page);
            Assert.Contains("value=\"AND\" checked", page);
            Assert.Matches("value=\"12\"[^>]*txtLastName", page);
            Assert.Matches("<input type=\"text\" name=\"Settings\\$txtEmail\"", page);
            Assert.Contains("name=\"Settings$chkEmail\" checked", page);
            Assert.DoesNotContain("name=\"Settings$chkFirstName\" checked", page);
            Assert.DoesNotContain("name=\"Settings$chksf1_Title\" checked", page);
            Assert.Contains("name=\"Settings$chksf2_Title\" checked", page);
        }

        /// <summary>
        /// The upload handler's Enable/Disable rewrites web.config, which restarts the application:
        /// module settings outlast it, as they last until the program stops. Pressed twice, so
        /// web.config is as it was.
        /// </summary>
        [Fact]
        public void ModuleSettingsOutlastTheRestartAfterTheHandlerSwitch()
        {
            const string options = "mid=4&ctl=ModuleOptions", articles = "mid=1&ctl=EditGSArticleSettings";
            Post(options, Get(options), "Settings$lnkUpdate", new NameValueCollection { { "Settings$txtWidth", "480px" }, { "Settings$txtPageSize", "20" } });
            for (int i = 0; i < 2; i++)
                Post(articles, Get(articles), "", new NameValueCollection { { "EditGSArticleSettings$_btnDisableEnable", "Enable" } });

            Assert.Contains("value=\"480px\"", Get(options));
        }

        /// <summary>Global article settings live in the database: without one the form still shows, with the error in the module.</summary>
        [Fact]
        public void ArticleSettingsShowTheDatabaseErrorInTheModule()
        {
            string page = Get("mid=1&ctl=EditGSArticleSettings");

            Assert.Contains("<div class=\"dnnFormMessage RedError\">", page);
            Assert.Contains("name=\"EditGSArticleSettings$txtImageMaxWidth\"", page);
            Assert.Contains("<option selected=\"selected\" value=\"Medium\">Medium", page);
        }

        /// <summary>
        /// The article settings' button adds the video upload handler to web.config: a video posted to Upload.axd
        /// then reaches it and stops at its video record (no database), no file saved; the button takes it out again.
        /// Saving web.config restarts the site, so posts go on until the new one answers.
        /// </summary>
        [Fact]
        public void UploadHandlerSwitchedOnFromArticleSettingsTakesAPostedVideo()
        {
            const string settings = "mid=1&ctl=EditGSArticleSettings", button = "EditGSArticleSettings$_btnDisableEnable";
            string video = Path.Combine(Path.GetTempPath(), "clip.mp4"), upload = _site.Host.Url + "Upload.axd?userid=3&portalid=0&ArticleID=7";
            File.WriteAllBytes(video, new byte[2048]);
            Assert.Contains("name=\"" + button + "\" value=\"Enable\"", Get(settings));

            Assert.Equal(HttpStatusCode.OK, Post(settings, Get(settings), button, new NameValueCollection()));
            try
            {
                Assert.Contains("name=\"" + button + "\" value=\"Disable\"", Get(settings));
                string answer = PostUntil(upload, video, a => !a.StartsWith("404"));
                Assert.StartsWith("500 File could not be uploaded.", answer);
                Assert.False(Directory.Exists(Path.Combine(_site.Dir, "Portals", "0", "CBVideo")));
            }
            finally
            {
                Post(settings, Get(settings), button, new NameValueCollection());
            }
            Assert.Contains("name=\"" + button + "\" value=\"Enable\"", Get(settings));
            Assert.StartsWith("404", PostUntil(upload, video, a => a.StartsWith("404")));
        }

        /// <summary>Posts the file until the status and body answered meet the condition (20 s at most); gives the last answer.</summary>
        private static string PostUntil(string url, string file, Predicate<string> done)
        {
            string answer = null;
            for (int i = 0; i < 40 && (answer == null || !done(answer)); i++)
            {
                System.Threading.Thread.Sleep(i == 0 ? 0 : 500);
                try
                {
                    using (var client = new WebClient())
                        answer = "200 " + Encoding.UTF8.GetString(client.UploadFile(url, file));
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                        answer = (int)((HttpWebResponse)ex.Response).StatusCode + " " + reader.ReadToEnd();
                }
            }
            return answer;
        }
    }
}
