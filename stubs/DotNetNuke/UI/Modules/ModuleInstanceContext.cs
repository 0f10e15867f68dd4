// Stand-in for DotNetNuke.UI.Modules.ModuleInstanceContext (the DNN host): what a module control
// knows of its instance, here its module configuration.
using DotNetNuke.Entities.Modules;

namespace DotNetNuke.UI.Modules
{
    public class ModuleInstanceContext
    {
        private readonly PortalModuleBase _module;

        public ModuleInstanceContext(PortalModuleBase module)
        {
            _module = module;
        }

        public ModuleInfo Configuration { get { return _module.ModuleConfiguration; } }
    }
}
