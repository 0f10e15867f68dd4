// Stand-in for DotNetNuke.Entities.Modules.UserModuleBase (the DNN host): the base of module
// controls that work on users, a PortalModuleBase.
namespace DotNetNuke.Entities.Modules
{
    public class UserModuleBase : PortalModuleBase
    {
    }
}
