// Stand-in for DotNetNuke.Entities.Modules.PortalModuleBase (the DNN host), its module instance
// context.
using DotNetNuke.UI.Modules;

namespace DotNetNuke.Entities.Modules
{
    public partial class PortalModuleBase
    {
        public ModuleInstanceContext ModuleContext { get { return new ModuleInstanceContext(this); } }
    }
}
