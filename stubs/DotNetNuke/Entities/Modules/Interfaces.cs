// Stand-in for the DNN host's module interfaces: search indexing and import/export, which the
// host calls on a module's business controller.
using DotNetNuke.Services.Search;

namespace DotNetNuke.Entities.Modules
{
    public interface ISearchable
    {
        SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo);
    }

    public interface IPortable
    {
        string ExportModule(int ModuleID);
        void ImportModule(int ModuleID, string Content, string Version, int UserID);
    }
}
