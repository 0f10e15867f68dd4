// Stand-in for DotNetNuke.Common.Globals (the DNN host): only the members the modules call.
using System;
using System.Data;
using System.Web;

namespace DotNetNuke.Common
{
    public sealed class Globals
    {
        private Globals() { }

        /// <summary>The site's folder on disk, without a trailing separator.</summary>
        public static string ApplicationMapPath
        {
            get
            {
                string path = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
                return path.TrimEnd('\\', '/');
            }
        }

        /// <summary>Reads the reader's current result into a table and closes the reader.</summary>
        public static DataTable ConvertDataReaderToDataTable(IDataReader reader)
        {
            DataTable table = new DataTable();
            using (reader)
                table.Load(reader);
            return table;
        }
    }
}
