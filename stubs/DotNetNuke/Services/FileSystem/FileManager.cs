// Stand-in for DotNetNuke.Services.FileSystem (the DNN host): the portal's file store. The
// host numbers the files of the portal's home folder (FileID 1, 2, ... in path order).
using System;
using System.IO;
using System.Linq;
using DotNetNuke.Common;

namespace DotNetNuke.Services.FileSystem
{
    public interface IFileInfo
    {
        int FileId { get; }
        /// <summary>The folder under the portal's home folder, ending in '/' (empty for the home folder).</summary>
        string Folder { get; }
        string FileName { get; }
    }

    public class FileInfo : IFileInfo
    {
        public int FileId { get; set; }
        public string Folder { get; set; }
        public string FileName { get; set; }
    }

    public class FileManager
    {
        private static readonly FileManager _instance = new FileManager();

        public static FileManager Instance { get { return _instance; } }

        /// <summary>The file with that id, or null.</summary>
        public IFileInfo GetFile(int fileID)
        {
            string home = Globals.GetPortalSettings().HomeDirectoryMapPath;
            if (fileID < 1 || !Directory.Exists(home))
                return null;
            string path = Directory.GetFiles(home, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(home.Length).Replace('\\', '/'))
                .OrderBy(f => f, StringComparer.Ordinal).ElementAtOrDefault(fileID - 1);
            if (path == null)
                return null;
            int slash = path.LastIndexOf('/') + 1;
            return new FileInfo { FileId = fileID, Folder = path.Substring(0, slash), FileName = path.Substring(slash) };
        }
    }
}
