using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Xml.Serialization;

namespace ZalneLix.CB.Store.Utilities
{
    /// <summary>
    /// Store helpers shared by the store's controls and notifications.
    /// </summary>
    public abstract partial class StoreUtils
    {
        /// <summary>
        /// The passed object only supplies the type to deserialize; a new instance is returned.
        /// </summary>
        public static object Deserialize(string file, object o)
        {
            var serializer = new XmlSerializer(o.GetType());
            using (var reader = File.OpenText(file))
                return serializer.Deserialize(reader);
        }

        /// <summary>
        /// The order's cart lines as an HTML table, one row per line with every column the
        /// provider returns, for the order notification mails.
        /// </summary>
        public static string PrepareOrderToNotificationHTML(int orderId)
        {
            IDataReader dr = ZalneLix.ContentBuilder.DataProvider.Instance().ZalneLix_CB_ShoppingCart_GetBy_OrderId(orderId);
            DataTable lines = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
            var html = new StringBuilder("<table border=\"1\" cellpadding=\"3\"><tr>");
            foreach (DataColumn column in lines.Columns)
                html.Append("<th>").Append(HttpUtility.HtmlEncode(column.ColumnName)).Append("</th>");
            html.Append("</tr>");
            foreach (DataRow row in lines.Rows)
            {
                html.Append("<tr>");
                foreach (object value in row.ItemArray)
                    html.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(value))).Append("</td>");
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }
    }
}
