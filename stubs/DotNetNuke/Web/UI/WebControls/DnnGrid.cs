// Stand-in for DotNetNuke.Web.UI.WebControls.DnnGrid (the DNN host): DNN's grid, Telerik's
// RadGrid (stand-in in stubs/Telerik).
namespace DotNetNuke.Web.UI.WebControls
{
    public class DnnGrid : Telerik.Web.UI.RadGrid
    {
    }
}
