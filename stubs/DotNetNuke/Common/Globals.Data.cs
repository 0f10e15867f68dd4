// Stand-in for DotNetNuke.Common.Globals (the DNN host): the host portal's settings and a
// reader's results as a DataSet.
using System.Data;
using DotNetNuke.Entities.Portals;

namespace DotNetNuke.Common
{
    public sealed partial class Globals
    {
        /// <summary>The host portal's settings; the stand-in has one portal, so it is that one.</summary>
        public static PortalSettings GetHostPortalSettings()
        {
            return new PortalSettings();
        }

        /// <summary>Reads every result of the reader into a table of a DataSet and closes the reader.</summary>
        public static DataSet ConvertDataReaderToDataSet(IDataReader reader)
        {
            DataSet data = new DataSet();
            using (reader)
                while (!reader.IsClosed)
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    data.Tables.Add(table);
                }
            return data;
        }
    }
}
