// Stand-in for DotNetNuke.Framework.AJAX (the DNN host): ASP.NET AJAX is there, and the page gets
// its one ScriptManager, first in its form, when a control asks for it.
using System.Web;
using System.Web.UI;

namespace DotNetNuke.Framework
{
    public class AJAX
    {
        public static bool IsInstalled()
        {
            return true;
        }

        public static void RegisterScriptManager()
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page != null && page.Form != null && ScriptManager.GetCurrent(page) == null)
                page.Form.Controls.AddAt(0, new ScriptManager { ID = "ScriptManager", EnablePageMethods = true });
        }
    }
}
