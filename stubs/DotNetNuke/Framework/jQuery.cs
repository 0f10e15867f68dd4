// Stand-in for DotNetNuke.Framework.jQuery (the DNN host): a control asks for the jQuery library
// on the page; the host's page has no script library to add.
namespace DotNetNuke.Framework
{
    public class jQuery
    {
        public static void RequestRegistration()
        {
        }
    }
}
