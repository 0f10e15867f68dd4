/*
 * Checks the article edit form's field controls and the roles web service, mostly inside a test
 * ASP.NET application and once through the started site. InSite makes two passes through
 * TestHttpContext.Run: the first copies the built site's views into the test application's folder,
 * and the second runs the test, so the views exist before any control is loaded. Load puts a view
 * on a fresh Page whose context and request are set by reflection. FirstTabFields feeds a
 * template's first tab to the edit provider's private builder. Upload hands the image control a
 * multipart POST through PostRequest.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.UserControls;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>
    /// The article edit form and its field controls, loaded from their views in the built site.
    /// Templates and articles live in SQL Server, which is not here: the tests hand the form's
    /// builder a template and call the field controls' own checks.
    /// </summary>
    public class ArticleEditTests
    {
        private static readonly string Site = BuiltSite.Folder;

        /// <summary>Runs inside the test application, with the built site's views copied into it.</summary>
        private static void InSite(CrossAppDomainDelegate test)
        {
            // An environment variable belongs to the whole process, so the delegate below reads
            // the folder from it and captures no local.
            Environment.SetEnvironmentVariable("CB_TEST_SITE", Site);
            TestHttpContext.Run(() =>
            {
                string site = Environment.GetEnvironmentVariable("CB_TEST_SITE");
                // Copies every file of both folders except .asmx and .aspx, keeping its relative
                // path: with site C:\s, the file C:\s\controls\a.ascx lands at controls\a.ascx
                // under the application root. Files already there are left alone, so later InSite
                // calls keep the first copies.
                foreach (string folder in new[] { "controls", "DesktopModules/ZalneLix.CB.ArticleBrowser" })
                    foreach (string file in Directory.GetFiles(Path.Combine(site, folder), "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".asmx") && !f.EndsWith(".aspx")))
                    {
                        string target = Path.Combine(HttpRuntime.AppDomainAppPath, file.Substring(site.Length + 1));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (!File.Exists(target))
                            File.Copy(file, target);
                    }
            });
            // This run starts only after the copy has finished.
            TestHttpContext.Run(test);
        }

        /// <summary>
        /// Sets HttpContext.Current to the given context, or to a plain request for Default.aspx,
        /// with a user named host who has no roles. The new Page gets that context and its request
        /// through its private fields, because no request pipeline runs here.
        /// </summary>
        private static T Load<T>(string view, HttpContext context = null) where T : Control
        {
            HttpContext.Current = context ?? new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("host"), new string[0]);
            var page = new Page();
            typeof(Page).GetField("_context", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, HttpContext.Current);
            typeof(Page).GetField("_request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, HttpContext.Current.Request);
            var control = (T)page.LoadControl("~/DesktopModules/ZalneLix.CB.ArticleBrowser/" + view);
            // Child unique IDs then start with ctl$, which is the prefix of the file field name
            // that Upload posts.
            control.ID = "ctl";
            page.Controls.Add(control);
            return control;
        }

        [Fact]
        public void EditFormBuildsOneFieldControlPerTemplateColumnFromItsView()
        {
            InSite(BuildFields);
        }

        private static void BuildFields()
        {
            // Eight columns, one for each type letter, in the order of the expected list below.
            var fields = FirstTabFields("<template name=\"News\" description=\"\"><roles /><tabs><tab name=\"Main\" id=\"1\" guid=\"g\"><columns>"
                + "<column id=\"1\" name=\"Title\" type=\"S\" /><column id=\"2\" name=\"Is New\" type=\"C\" /><column id=\"3\" name=\"Start publishing\" type=\"D\" />"
                + "<column id=\"4\" name=\"Public content\" type=\"R\" /><column id=\"5\" name=\"Price\" type=\"M\" /><column id=\"6\" name=\"Image\" type=\"I\" />"
                + "<column id=\"7\" name=\"Categories\" type=\"T\" /><column id=\"8\" name=\"Portals\" type=\"W\" /></columns></tab></tabs></template>");

            // BaseType is compared because each field is the class compiled from its view, which
            // derives from the listed code-behind class.
            Assert.Equal(new[] { typeof(CB_ArticleTextBoxEdit), typeof(CB_ArticleCheckboxEdit), typeof(CB_ArticleDateEdit), typeof(CB_ArticleRichTextEditorEdit),
                                 typeof(CB_ArticleMoneyBoxEdit), typeof(CB_ArticleImageEdit), typeof(CB_ArticleTreeViewEdit), typeof(CB_ArticlePortalsEdit) },
                         fields.Cast<object>().Select(f => f.GetType().BaseType));
            // The rich text column, named Public content in the template, is bound to the Body
            // column.
            Assert.Equal("Body", ((CB_ArticleRichTextEditorEdit)fields[3]).ColumnName);
            // A new article's date field starts at today.
            Assert.Equal(DateTime.Now.ToShortDateString(), ((DateTime)((CB_ArticleDateEdit)fields[2]).Date).ToShortDateString());
            // The portals list starts with the value 0 selected.
            Assert.Equal("0", ((CheckBoxList)((Control)fields[7]).FindControl("chlbxArticlesPortals")).SelectedValue);
        }

        /// <summary>The seeded default template's first tab gives a new article its category tree, author tree and portals.</summary>
        [Fact]
        public void SeededTemplateGivesTheEditorItsCategoryAndAuthorTreesAndPortals()
        {
            // Takes the third value of the seeded templates row; Single fails unless exactly one
            // row is seeded. The XML reaches the test application through the environment, as in
            // InSite.
            Environment.SetEnvironmentVariable("CB_TEST_TEMPLATE", SqlScriptTests.SeedRows("ZalneLix_CB_Templates").Single()[2]);
            InSite(BuildSeededFirstTab);
        }

        private static void BuildSeededFirstTab()
        {
            var fields = FirstTabFields(Environment.GetEnvironmentVariable("CB_TEST_TEMPLATE"));

            var trees = fields.OfType<CB_ArticleTreeViewEdit>().ToList();
            // Expects exactly two tree fields, with categories before authors, told apart by
            // IsAuthorTreeView.
            Assert.Equal(new[] { "Categories:False", "Authors:True" }, trees.Select(t => t.Name + ":" + t.IsAuthorTreeView));
            Assert.Single(fields.OfType<CB_ArticlePortalsEdit>());
        }

        /// <summary>The field controls the edit form builds, for a new article, from the first tab of the template.</summary>
        private static ArrayList FirstTabFields(string templateXml)
        {
            // The loaded form supplies its module configuration, and itself, to the builder.
            var form = Load<CB_ArticleContentEditEx>("CB_ArticleContentEditEx.ascx");
            var template = new ArticleTemplateXML(templateXml);
            var fields = new ArrayList();
            // AddColumnsControlsToPageView is private and static, so it is invoked by reflection;
            // the fields list collects the controls it builds.
            typeof(ArticleContentEditProvider).GetMethod("AddColumnsControlsToPageView", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new PageView(), ((ArticleTemplateXMLTab)template.Tabs[0]).Columns, form.ModuleConfiguration, form, fields, null, -1 });
            return fields;
        }

        [Fact]
        public void TemplateColumnNamesMapToArticleColumns()
        {
            // The mapping is case-sensitive: the same words with a lower-case New and Expiry give
            // an empty string.
            Assert.Equal("IsNewExpiryDate", ArticleContentEditProvider.SelectExactColumnName("Is New Expiry date"));
            Assert.Equal("", ArticleContentEditProvider.SelectExactColumnName("Is new expiry date"));
        }

        [Fact]
        public void ImageFieldSavesAPngUnderTheArticlesProductName()
        {
            InSite(SavePng);
        }

        private static void SavePng()
        {
            // A 40 by 30 PNG with a maximum of 40 each way; a width equal to the limit passes.
            CB_ArticleImageEdit image = Upload(ImageFormat.Png, 40, 30, 40);
            Assert.True(image.SaveImage(), image.ErrorMessage);
            // The article ID 5, set in Upload, gives the name product_5.png.
            Assert.EndsWith("product_5.png", image.ImageFileName);
            // The saved file keeps the posted size. It is read into memory first, so the bitmap
            // holds no lock on the file.
            using (var saved = new Bitmap(new MemoryStream(File.ReadAllBytes(image.ImageFileName))))
                Assert.Equal(new Size(40, 30), saved.Size);
        }

        [Fact]
        public void ImageFieldRefusesOtherFormatsAndImagesOverTheMaximumSize()
        {
            InSite(RefuseImages);
        }

        private static void RefuseImages()
        {
            // A 10 by 10 BMP is within the size limit, so only its format can cause the refusal.
            CB_ArticleImageEdit image = Upload(ImageFormat.Bmp, 10, 10, 40);
            Assert.False(image.SaveImage());
            Assert.Equal("Invalid image format! You are allowed to upload jpegs, gifs and pngs only.", image.ErrorMessage);
            // A GIF one pixel wider than the maximum of 40 is refused by width.
            image = Upload(ImageFormat.Gif, 41, 10, 40);
            Assert.False(image.SaveImage());
            Assert.Equal("Image too wide (max. size 40 pix)!", image.ErrorMessage);
        }

        /// <summary>The image field of article 5 as posted with an image of the given format and size.</summary>
        private static CB_ArticleImageEdit Upload(ImageFormat format, int width, int height, int max)
        {
            byte[] picture;
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, format);
                picture = stream.ToArray();
            }
            // A multipart body with boundary b and one file part named for the control's upload
            // field. The file name and content type are the same for every format, so only the
            // image bytes tell the cases apart.
            string head = "--b\r\nContent-Disposition: form-data; name=\"ctl$_cmdBrowseAdsImage\"; filename=\"a.img\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            byte[] body = Encoding.ASCII.GetBytes(head).Concat(picture).Concat(Encoding.ASCII.GetBytes("\r\n--b--\r\n")).ToArray();
            // The control is loaded with a context whose request is this POST. Its upload field is
            // then given the posted form by hand, since the page never runs a postback.
            var image = Load<CB_ArticleImageEdit>("UserControls/CB_ArticleImageEdit.ascx", new HttpContext(new PostRequest(body, "multipart/form-data; boundary=b")));
            ((IPostBackDataHandler)image.FindControl("_cmdBrowseAdsImage")).LoadPostData("ctl$_cmdBrowseAdsImage", HttpContext.Current.Request.Form);
            image.ArticleId = 5;
            // One maximum serves for both width and height.
            image.MaxWidth = image.MaxHeight = max;
            return image;
        }

        /// <summary>
        /// A worker request for a POST whose whole body is preloaded, so HttpRequest reads the form
        /// and files from _body without asking for more.
        /// </summary>
        private class PostRequest : SimpleWorkerRequest
        {
            private readonly byte[] _body;
            private readonly string _type;

            public PostRequest(byte[] body, string type) : base("Default.aspx", "", new StringWriter()) { _body = body; _type = type; }
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index)
            {
                // Only content type and length come from this request; every other header falls
                // back to the base.
                return index == HeaderContentType ? _type : index == HeaderContentLength ? _body.Length.ToString() : base.GetKnownRequestHeader(index);
            }
            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override int GetTotalEntityBodyLength() { return _body.Length; }
        }

        [Fact]
        public void PriceFieldTakesOnlyANumber()
        {
            InSite(ParsePrices);
        }

        private static void ParsePrices()
        {
            var price = Load<CB_ArticleMoneyBoxEdit>("UserControls/CB_ArticleMoneyBoxEdit.ascx");
            price.Text = "12.50";
            Assert.True(price.IsMoneyValid);
            // Text after the number makes the value invalid and sets the warning label.
            price.Text = "12.5 EUR";
            Assert.False(price.IsMoneyValid);
            Assert.Equal("Entered value is not valid", ((Label)price.FindControl("_lblWarning")).Text);
        }

        /// <summary>The host serves the roles web service as a script service: a JSON call reaches its method.</summary>
        [Fact]
        public void HostServesTheRolesWebServiceToScript()
        {
            // Starts its own site, which is disposed after the call.
            using (SiteHost host = BuiltSite.Start())
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                // A script service wraps its JSON answer in d; a method that returns nothing gives
                // null there.
                string answer = client.UploadString(host.Url + "DesktopModules/ZalneLix.CB.ArticleBrowser/CB_RolesService.asmx/SetNodeCheckedUnchecked", "{\"nodeId\":\"7\"}");
                Assert.Equal("{\"d\":null}", answer);
            }
        }

        [Fact]
        public void RolesServiceTogglesTheCheckedCategoriesAndAuthorsOfTheSession()
        {
            TestHttpContext.Run(Toggle);
        }

        private static void Toggle()
        {
            HttpContext context = TestHttpContext.Start();
            // Gives the context an in-process session, with ID s and timeout 20, where the service
            // keeps its checked lists.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                                                                                                   20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            var service = new CB_RolesService();
            // Node 7 is toggled on and then off again and node 9 once, so only 9 stays checked.
            // The author toggle goes to a separate list.
            foreach (string node in new[] { "7", "9", "7" })
                service.SetNodeCheckedUnchecked(node);
            service.SetAuthorNodeCheckedUnchecked("3");
            Assert.Equal(new object[] { "9" }, ((ArrayList)context.Session["CheckedCategoriesValues"]).ToArray());
            Assert.Equal(new object[] { "3" }, ((ArrayList)context.Session["CheckedAuthorsValues"]).ToArray());
        }
    }
}
