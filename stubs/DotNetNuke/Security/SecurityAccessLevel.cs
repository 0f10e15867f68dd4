// Stand-in for DotNetNuke.Security.SecurityAccessLevel (the DNN host): who may use a module
// action. View: anyone who sees the module; Edit: users who may edit it; Admin: administrators.
namespace DotNetNuke.Security
{
    public enum SecurityAccessLevel
    {
        View = 0,
        Edit = 1,
        Admin = 2,
    }
}
