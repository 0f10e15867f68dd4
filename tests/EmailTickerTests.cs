/*
 * Runs the built site once per test class and drives its e-mail subscription, external sources and
 * scheduler pages over HTTP, while the scheduler client's and ticker view's private methods are
 * called through reflection. ModuleId reads a module's id from the host's module list on
 * Default.aspx. Form copies a fetched page's hidden fields and overrides chosen ones, so a posted
 * form looks like a WebForms postback. Send returns status, Location and body without following
 * redirects, so a test can check both a 302 and an error page.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Scheduling;
using Xunit;
using ZalneLix.ContentBuilder;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>
    /// E-mail subscriptions, external sources and ticker, served by the start on the built site:
    /// the module instance of each definition is found in the page's module list.
    /// </summary>
    public class EmailTickerTests : IClassFixture<EmailTickerTests.Site>
    {
        /// <summary>
        /// xUnit builds one instance for the whole test class and disposes it after the last test,
        /// so every test shares the same running site.
        /// </summary>
        public sealed class Site : IDisposable
        {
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

        /// <summary>
        /// The running site from the shared fixture; each request URL starts from its Url.
        /// </summary>
        private readonly SiteHost _host;

        public EmailTickerTests(Site site)
        {
            _host = site.Host;
        }

        [Fact]
        public void SubscribeButtonLeadsToTheSubscriptionPage()
        {
            string mid = ModuleId("ZalneLix.CB.EmailSubscription");
            string url = "Default.aspx?tabid=" + mid + "&mid=" + mid;
            string page = Send(url, null).Body;
            Assert.Contains("/ctl/EmailSettingsGlobal/mid/" + mid + "/Default.aspx\">Global subscription settings</a>", page);

            // Setting __EVENTTARGET to the button's unique name makes the WebForms postback raise
            // that button's click, the same as pressing it.
            var subscribed = Send(url, Form(page, "__EVENTTARGET", "CB_EmailView$btnSubscribe"));
            Assert.Equal(302, subscribed.Status);
            Assert.EndsWith("/ctl/Edit/mid/" + mid + "/Default.aspx", subscribed.Location);
        }

        [Fact]
        public void DefaultTemplateFillsTheTemplateForm()
        {
            string mid = ModuleId("ZalneLix.CB.EmailSubscription");
            string url = "Default.aspx?tabid=" + mid + "&mid=" + mid + "&ctl=EmailTemplateEdit";
            string page = Send(url, null).Body;

            // The filled page holds the default subject in an input's value and the default body
            // HTML-encoded, which is why the expected text has &lt;br /&gt; rather than tags.
            string filled = Send(url, Form(page, "__EVENTTARGET", "CB_EmailTemplateEdit$btnGetDefaultTemplate")).Body;
            Assert.Contains("value=\"%PortalName% - new articles!\"", filled);
            Assert.Contains("Hello %UserName%&lt;br /&gt;New articles:&lt;br /&gt;%ArticlesList%", filled);
        }

        /// <summary>
        /// The global settings register the mail task with the scheduler; a refused change leaves it
        /// as it was; the host's scheduler page runs it, and the task's own error handling reports
        /// the missing database.
        /// </summary>
        [Fact]
        public void MailTaskRegisteredFromTheGlobalSettingsRunsFromTheHostScheduler()
        {
            string mid = ModuleId("ZalneLix.CB.EmailSubscription");
            string url = "Default.aspx?tabid=" + mid + "&mid=" + mid + "&ctl=EmailSettingsGlobal";
            string page = Send(url, null).Body;
            const string schedule = "CB_EmailSettingsGlobal$CB_ScheduleSettings$";
            // "on" is what a browser posts for a ticked checkbox with no value attribute; the task
            // is set to run every 1 d and to keep 10 history entries.
            var form = Form(page, "__EVENTTARGET", schedule + "cmdAddToSchedule", schedule + "cbxEnableScheduler", "on",
                            schedule + "txtTimeLapse", "1", schedule + "ddlTimeLapseMeasurement", "d", schedule + "txtRetryTimeLapse", "",
                            schedule + "ddlRetryTimeLapseMeasurement", "h", schedule + "ddlRetainHistoryNum", "10", schedule + "ddlAttachToEvent", "");
            // A 302 means the settings were saved and the page redirected; any other status means
            // the save failed.
            Assert.Equal(302, Send(url, form).Status);
            // After the reload, the page shows "Update schedule", which the test takes to mean the
            // task now exists.
            page = Send(url, null).Body;
            Assert.Contains("Update schedule", page);

            // A refused change (Enabled unticked, an interval that is no number) leaves the task as it was.
            var refused = Form(page, "__EVENTTARGET", schedule + "cmdChangeInSchedule", schedule + "txtTimeLapse", "x", schedule + "ddlTimeLapseMeasurement", "d",
                               schedule + "txtRetryTimeLapse", "", schedule + "ddlRetryTimeLapseMeasurement", "h", schedule + "ddlRetainHistoryNum", "10", schedule + "ddlAttachToEvent", "");
            // The checkbox field is left out, so it posts as unticked; "x" cannot be parsed as the
            // interval, and the format error's message appears in the returned page.
            Assert.Contains("Input string was not in a correct format.", Send(url, refused).Body);

            // The row must still read True and 1d, so finding it shows the refused change altered
            // nothing; if no row matches, id is the empty string.
            string tasks = Send("Scheduler.aspx", null).Body;
            string id = Regex.Match(tasks, @"<td>(\d+)</td><td>ZalneLix.ContentBuilder.CB_EmailSchedulerClient,ZalneLix.CB.Admin</td><td>True</td><td>1d</td>").Groups[1].Value;
            // Posting run=<id> to the host's scheduler page starts that task at once and returns
            // its result.
            string run = Send("Scheduler.aspx", new NameValueCollection { { "run", id } }).Body;
            Assert.Contains("Succeeded: False", run);
            Assert.Contains("AdvancedScheduler actions failed.\r\nSqlException", run);
        }

        [Fact]
        public void ExternalSourcesShowTheDataErrorInTheModuleAndOfferAdding()
        {
            // No database is reachable, so the module shows its error box, yet it still renders
            // the add link and the empty grid.
            string mid = ModuleId("ZalneLix.CB.ExtSources");
            string page = Send("Default.aspx?tabid=" + mid + "&mid=" + mid, null).Body;
            Assert.Contains("/ctl/Edit/mid/" + mid + "/Default.aspx\">Add External Source</a>", page);
            Assert.Contains("<div class=\"dnnFormMessage RedError\">", page);
            Assert.Contains("id=\"CB_ExtSourceView_grdList\"", page);
        }

        [Fact]
        public void MailTextTakesTheUsersNamePortalDateAndArticles()
        {
            // ApplyVariables is private, so it is looked up by name among the non-public instance
            // methods.
            MethodInfo apply = typeof(CB_EmailSchedulerClient).GetMethod("ApplyVariables", BindingFlags.NonPublic | BindingFlags.Instance);
            // A history item around an empty ScheduleItem is enough to build the client for
            // calling its private methods.
            var client = new CB_EmailSchedulerClient(new ScheduleHistoryItem(new ScheduleItem()));

            // Arguments are template, portal name, user name and articles list; %Date% becomes
            // today's short date in the current culture.
            object body = apply.Invoke(client, new object[] { "Hello %UserName% (%PortalName%, %Date%)\r\n%ArticlesList%", "CB Site", "ann", "First\r\nSecond" });
            // With a null articles list, %ArticlesList% stays in the text unchanged, as the
            // assertion below shows, while %PortalName% is still replaced.
            object subject = apply.Invoke(client, new object[] { "%PortalName%: %ArticlesList%", "CB Site", "ann", null });

            Assert.Equal("Hello ann (CB Site, " + DateTime.Today.ToShortDateString() + ")\r\nFirst\r\nSecond", body);
            Assert.Equal("CB Site: %ArticlesList%", subject);
        }

        [Fact]
        public void MailWithoutSenderIsRefused()
        {
            MethodInfo send = typeof(CB_EmailSchedulerClient).GetMethod("SendEmail", BindingFlags.NonPublic | BindingFlags.Instance);
            var client = new CB_EmailSchedulerClient(new ScheduleHistoryItem(new ScheduleItem()));

            // Invoke through reflection wraps whatever the method throws in a
            // TargetInvocationException, so the message is read from InnerException.
            var refused = Assert.Throws<TargetInvocationException>(() => send.Invoke(client, new object[] { "s", "ann@localhost", "", "b", DotNetNuke.Services.Mail.MailFormat.Text }));
            Assert.Contains("FromAddress cannot be empty", refused.InnerException.Message);
        }

        [Fact]
        public void TickerShowsTheDateUnlessItsSettingTurnsItOff()
        {
            MethodInfo date = typeof(CB_TickerView).GetMethod("ReturnShortCreatedDate", BindingFlags.NonPublic | BindingFlags.Instance);
            // Only module 9101 gets TICKER_SHOW_DATE set to False; 9100 has no such setting and
            // keeps the default, which shows the date.
            new ModuleController().UpdateModuleSetting(9101, "TICKER_SHOW_DATE", "False");

            var shown = new CB_TickerView { ModuleConfiguration = new ModuleInfo { ModuleID = 9100, TabModuleID = 9100 } };
            var hidden = new CB_TickerView { ModuleConfiguration = new ModuleInfo { ModuleID = 9101, TabModuleID = 9101 } };

            // The ISO date string is parsed and given back as a short date in the current culture;
            // with the setting off, the result is an empty string.
            Assert.Equal(new DateTime(2026, 3, 5).ToShortDateString(), date.Invoke(shown, new object[] { "2026-03-05" }));
            Assert.Equal("", date.Invoke(hidden, new object[] { "2026-03-05" }));
        }

        /// <summary>
        /// Fetches Default.aspx with no query, where the host lists each module as an id cell
        /// followed by a definition cell, and returns that id. If the definition is not listed, the
        /// result is the empty string. Regex.Escape keeps the dots in definition names literal.
        /// </summary>
        private string ModuleId(string definition)
        {
            return Regex.Match(Send("Default.aspx", null).Body, @"<td>(\d+)</td><td>" + Regex.Escape(definition) + "</td>").Groups[1].Value;
        }

        /// <summary>The page's hidden fields with the given name/value pairs.</summary>
        private static NameValueCollection Form(string page, params string[] fields)
        {
            // Only hidden inputs whose attributes come in the order type, name, id, value are
            // matched; their values are HTML-decoded to undo the attribute encoding.
            var form = new NameValueCollection();
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
                form[hidden.Groups[1].Value] = HttpUtility.HtmlDecode(hidden.Groups[2].Value);
            // Pairs come in name, value order and replace any hidden field of the same name; a
            // trailing name with no value is ignored.
            for (int i = 0; i + 1 < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            return form;
        }

        /// <summary>
        /// Holds what the tests check in a response: the numeric status, the Location header, which
        /// is null when there is none, and the body text.
        /// </summary>
        private class Reply
        {
            public int Status;
            public string Location;
            public string Body;
        }

        /// <summary>GET, or POST of the form; redirects are not followed.</summary>
        private Reply Send(string path, NameValueCollection form)
        {
            var request = (HttpWebRequest)WebRequest.Create(_host.Url + path);
            // Turning off redirects lets a test see a 302 and its Location rather than the page
            // the redirect leads to.
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                var body = new StringBuilder();
                foreach (string key in form)
                    body.Append(body.Length > 0 ? "&" : "").Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(form[key]));
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            // For error statuses such as 500, GetResponse throws but still carries the response,
            // so its status and body are returned; if there is no response at all, for example
            // when the connection fails, the exception propagates.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return new Reply { Status = (int)response.StatusCode, Location = response.Headers["Location"], Body = reader.ReadToEnd() };
        }
    }
}
