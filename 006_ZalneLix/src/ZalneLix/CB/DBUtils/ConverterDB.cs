using System;
using System.Data;
using System.Data.SqlClient;

namespace ZalneLix.CB.DBUtils
{
/// <summary>general converter for database, mainly use to convert a data to a compatible windows form object.</summary>
public abstract class ConverterDB
{
    //---------------------------------------------------------------------
    /// <summary>convert a datareader object to a dataset object.</summary>
    public static DataSet ConvertDataReaderToDataSet(SqlDataReader reader)
    {
        // Create a new data set object for the first table.
        DataTable table;
        // Every pass of the loop adds one table, so the set holds one table per result set of the
        // reader, in reader order.
        DataSet set = new DataSet();
        // A do-while is used because the reader already sits on its first result set; the first
        // table is read before NextResult is asked for more.
        do
        {
            table = ConvertDataReaderToDataTable(reader);
            set.Tables.Add(table);
        }
        while (reader.NextResult()); // if another result in thereader, create one more table for that result.
        return set;
    }
    //-------------------------------------------------------------------------
    /// <summary>convert a datareader to a datatable object.</summary>
    public static DataTable ConvertDataReaderToDataTable(SqlDataReader reader)
    {
        String strColumnName;
        DataColumn dataColumn;
        DataRow dataRow;
        int i;
        // GetSchemaTable returns null when the current result has no columns, as after an UPDATE
        // or INSERT; that case takes the RowsAffected path below.
        DataTable schemaTable = reader.GetSchemaTable();
        DataTable dataTable = new DataTable();
        if (schemaTable != null)
        {
            // Convert the schema to a data table schema.
            foreach (DataRow myRow in schemaTable.Rows)
            {
                strColumnName = (string)myRow["ColumnName"];
                String strBaseName = strColumnName;
                int nSuffix = 1;
                while (strColumnName.Length > 0 && dataTable.Columns.Contains(strColumnName))
                    strColumnName = strBaseName + (nSuffix++).ToString();
                // Columns take the name and CLR type from the schema, so each value copied below
                // must match that type.
                dataColumn = new DataColumn(strColumnName, (Type)(myRow["DataType"]));
                dataTable.Columns.Add(dataColumn);
            }
            // Convert the data read to data table.
            while (reader.Read())
            {
                dataRow = dataTable.NewRow();
                // Values go by position, which assumes the schema rows and the reader fields share
                // the same order and count.
                for (i = 0; i < reader.FieldCount; ++i)
                    dataRow[i] = reader.GetValue(i);
                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }
        // Set the value that the procedure returned.
        dataColumn = new DataColumn("RowsAffected");
        dataTable.Columns.Add(dataColumn);
        dataRow = dataTable.NewRow();
        dataRow[0] = reader.RecordsAffected;
        dataTable.Rows.Add(dataRow);
        return dataTable;
    }
}
}
