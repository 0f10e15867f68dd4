using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    public class HostTests
    {
        /// <summary>
        /// The start serves the built site: its page loads the License control of the admin module
        /// (mid 1 in the manifest) and renders its form; posting it with no key gives the control's
        /// own prompt. No tabid: with one, the control looks up the tab's alias in the database.
        /// </summary>
        [Fact]
        public void DefaultPageRendersAndPostsTheLicenseForm()
        {

            using (SiteHost host = BuiltSite.Start())
            using (var client = new WebClient())
            {
                string url = host.Url + "Default.aspx?mid=1&ctl=License";
                string page = client.DownloadString(url);

                Assert.Contains("<form method=\"post\" action=\"Default.aspx?mid=1&amp;ctl=License\"", page);
                Assert.Contains("name=\"License$_txtLicenseKey\"", page);
                Assert.Contains("name=\"License$_btnCheck\"", page);
                Assert.Contains("Evaluation has expired for domain: 127.0.0.1:" + new Uri(host.Url).Port + "</td>", page);

                var form = new NameValueCollection
                {
                    { "__VIEWSTATE", Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value },
                    { "License$_txtLicenseKey", "" },
                    { "License$_btnCheck", "Check" },
                };
                string posted = Encoding.UTF8.GetString(client.UploadValues(url, form));

                Assert.Contains("<td>Please Enter License Key</td>", posted);
            }
        }

        /// <summary>
        /// The article browser (mid 2) opens its related-articles key, Consts.CB_ART_RELATED_ARTICLES,
        /// on the external related content editor, whose add link takes its text from its resources.
        /// </summary>
        [Fact]
        public void ArticleBrowserOpensTheRelatedArticlesEditor()
        {
            using (SiteHost host = BuiltSite.Start())
            using (var client = new WebClient())
            {
                string page = client.DownloadString(host.Url + "Default.aspx?mid=2&ctl=" + ZalneLix.ContentBuilder.Consts.CB_ART_RELATED_ARTICLES + "&ArticleID=1");

                Assert.Contains("<a id=\"ExtRelatedContentView__btnCreateAbout\" href=\"javascript:__doPostBack(&#39;ExtRelatedContentView$_btnCreateAbout&#39;,&#39;&#39;)\">Add related link</a>", page);
            }
        }
    }
}
