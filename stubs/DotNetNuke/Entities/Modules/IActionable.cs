// Stand-in for DotNetNuke.Entities.Modules.IActionable (the DNN host): a module control that
// offers actions, which the host shows with the module.
using DotNetNuke.Entities.Modules.Actions;

namespace DotNetNuke.Entities.Modules
{
    public interface IActionable
    {
        ModuleActionCollection ModuleActions { get; }
    }
}
