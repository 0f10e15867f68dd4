// Stand-in for DotNetNuke.Services.Personalization (the DNN host): the host keeps no
// per-user personalization, so there is no profile to load.
using System.Web;

namespace DotNetNuke.Services.Personalization
{
    public class PersonalizationController
    {
        public void LoadProfile(HttpContext context, int userId, int portalId)
        {
        }
    }
}
