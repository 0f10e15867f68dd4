/*
 * Adds script and stylesheet references to an ASP.NET page head, so each method expects
 * `page.Header` to exist (a server-side head element). `InjectjQueryLibary` calls `SafeDNNVersion`
 * to read the DNN core assembly version. On major version 5 it asks DNN's own jQuery class, found
 * by reflection, to register itself. On any other version, or when no version is read, it adds a
 * script element with ID "jquery" pointing at the Google-hosted file. The other methods skip
 * adding when a control with the same ID is already in the head, so repeated calls add one
 * element.
 */
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ZalneLix.ContentBuilder
{
    public class IncludeFunctions
    {
        /// <summary>
        /// `uncompressed` selects the plain or minified file for both jQuery and jQuery UI.
        /// `includeNoConflict` only takes effect on the branch that injects the script element
        /// itself.
        /// </summary>
        public static void InjectjQueryLibary(Page page, bool includejQueryUI, bool uncompressed, bool includeNoConflict)
        {
            int major;
            int minor;
            int build;
            int revision;
            bool injectFromResources = false;

            // The out arguments are passed in the same order as `SafeDNNVersion` declares them:
            // major, minor, revision, build.
            bool versionSafe = SafeDNNVersion(out major, out minor, out revision, out build);

            if (versionSafe)
            {
                // Only the major number decides the branch. For example, 5.x goes to the DNN
                // registration path, while 4.x or 6.x get the direct script element.
                switch (major)
                {
                    case 5:
                        {
                            injectFromResources = false;
                            break;
                        }
                    default:
                        {
                            injectFromResources = true;
                            break;
                        }
                }
            }
            else
            {
                injectFromResources = true;
            }

            if (injectFromResources)
            {
                // injection from code
                string src = null;

                if (uncompressed)
                    src = "https://ajax.googleapis.com/ajax/libs/jquery/1.3.2/jquery.js";
                else
                    src = "https://ajax.googleapis.com/ajax/libs/jquery/1.3.2/jquery.min.js";

                // Only include if not already included
                if (page.Header.FindControl("jquery") == null)
                {
                    // The fixed ID "jquery" is what the `FindControl` check above looks for, so a
                    // second call on the same page adds nothing.
                    HtmlGenericControl script = new HtmlGenericControl("script");
                    script.Attributes.Add("src", src);
                    script.Attributes.Add("type", "text/javascript");
                    script.ID = "jquery";
                    page.Header.Controls.Add(script);

                    // This is nested inside the not-yet-included check, so the `noConflict` call
                    // is added at most once and only right after the script it depends on.
                    if (includeNoConflict)
                    {
                        // Include Script to set no conflict
                        HtmlGenericControl scriptConflict = new HtmlGenericControl("script");
                        scriptConflict.InnerText = " jQuery.noConflict(); ";
                        scriptConflict.Attributes.Add("type", "text/javascript");

                        page.Header.Controls.Add(scriptConflict);
                    }
                }
            }
            else
            {
                //Dynamically load jQuery from the DNN Core
                System.Type t = System.Type.GetType("DotNetNuke.Framework.jQuery, DotNetNuke");
                // If the type cannot be loaded, nothing is registered and no error is raised.
                if (t != null)
                {
                    // This calls the static `RequestRegistration` method with no arguments. The
                    // return value is not used.
                    object retval = t.InvokeMember("RequestRegistration",
                        BindingFlags.Static | BindingFlags.Public |
                        BindingFlags.InvokeMethod, null, t, null);
                }
            }

                // This runs on both branches. `RegisterClientScriptInclude` is keyed "jqueryUI",
                // and ASP.NET ignores a second registration with the same key.
                if (includejQueryUI)
                {
                    string src = null;

                    if (uncompressed)
                        src = "https://ajax.googleapis.com/ajax/libs/jqueryui/1.7.2/jquery-ui.js";
                    else
                        src = "https://ajax.googleapis.com/ajax/libs/jqueryui/1.7.2/jquery-ui.min.js";

                    page.ClientScript.RegisterClientScriptInclude("jqueryUI", src);
                }
        }

        /// <summary>
        /// If a control with this ID exists but is not an `HtmlGenericControl`, the cast throws
        /// `InvalidCastException`.
        /// </summary>
        public static void IncludeScriptFile(Page page, string id, string src)
        {
            HtmlGenericControl control = (HtmlGenericControl)page.Header.FindControl(id);
            if (control == null)
            {
                control = new HtmlGenericControl("script");
                control.Attributes.Add("src", src);
                control.Attributes.Add("type", "text/javascript");
                control.ID = id;
                page.Header.Controls.Add(control);
            }
        }

        /// <summary>
        /// Same ID-based check as the script helper, but the existing control must be an `HtmlLink`
        /// or the cast throws.
        /// </summary>
        public static void IncludeCSSFile(Page page, string id, string href)
        {
            HtmlLink control = (HtmlLink)page.Header.FindControl(id);
            if (control == null)
            {
                control = new HtmlLink();
                control.Href = href;
                control.Attributes.Add("rel", "stylesheet");
                control.Attributes.Add("type", "text/css");
                control.ID = id;
                page.Header.Controls.Add(control);
            }
        }

        /// <summary>
        /// Reads the version of the assembly that contains `DotNetNuke.Common.Globals` and returns
        /// true when one is found. On false, all four outputs are 0.
        /// </summary>
        public static bool SafeDNNVersion(out int major, out int minor, out int revision, out int build)
        {
            // try to determine portal
            System.Version version = System.Reflection.Assembly.GetAssembly(typeof(DotNetNuke.Common.Globals)).GetName().Version;

            if (version != null)
            {
                major = version.Major;
                minor = version.Minor;
                build = version.Build;
                revision = version.Revision;

                return true;
            }
            else
            {
                major = 0;
                minor = 0;
                build = 0;
                revision = 0;

                return false;
            }
        }

        /// <summary>
        /// Adds an inline script whose body is `content`, written as `InnerHtml`. As with the other
        /// overload, nothing is added if the ID is already present.
        /// </summary>
        public static void IncludeScriptFile(Page page, string id, string src, string content)
        {
            HtmlGenericControl control = (HtmlGenericControl)page.Header.FindControl(id);
            if (control == null)
            {
                control = new HtmlGenericControl("script");
                control.Attributes.Add("type", "text/javascript");
                control.ID = id;
                control.InnerHtml = content;
                page.Header.Controls.Add(control);
            }
        }
    }
}
