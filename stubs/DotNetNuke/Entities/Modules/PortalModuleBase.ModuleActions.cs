// Stand-in for DotNetNuke.Entities.Modules.PortalModuleBase (the DNN host), its Actions: the
// module actions a control adds in code, shown by the host with those of IActionable.
using DotNetNuke.Entities.Modules.Actions;

namespace DotNetNuke.Entities.Modules
{
    public partial class PortalModuleBase
    {
        private ModuleActionCollection _actions;

        public ModuleActionCollection Actions
        {
            get { return _actions ?? (_actions = new ModuleActionCollection()); }
            set { _actions = value; }
        }
    }
}
