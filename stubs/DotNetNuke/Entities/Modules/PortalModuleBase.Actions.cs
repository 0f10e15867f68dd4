// Stand-in for DotNetNuke.Entities.Modules.PortalModuleBase (the DNN host), its action ids: a
// control numbers the module actions it offers (IActionable) one after another.
namespace DotNetNuke.Entities.Modules
{
    public partial class PortalModuleBase
    {
        private int _nextActionId;

        public int GetNextActionID()
        {
            return ++_nextActionId;
        }
    }
}
