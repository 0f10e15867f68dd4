// Stand-in for Microsoft.ApplicationBlocks.Data's SqlHelper, which is outside code that can't be
// had: a small replacement doing the same ADO.NET work. A stored procedure called with values
// has its parameters read from the server and filled in the order the values are given.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return ProcedureCommand(connection, spName, parameterValues).ExecuteNonQuery();
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return TextCommand(connection, commandType, commandText, commandParameters).ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return ProcedureCommand(connection, spName, parameterValues).ExecuteScalar();
            }
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return TextCommand(connection, commandType, commandText, commandParameters).ExecuteScalar();
            }
        }

        /// <summary>The reader owns the connection: closing the reader closes it.</summary>
        public static SqlDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                return ProcedureCommand(connection, spName, parameterValues).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                return TextCommand(connection, commandType, commandText, commandParameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        private static SqlCommand TextCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection) { CommandType = commandType };
            if (commandParameters != null)
                foreach (SqlParameter parameter in commandParameters)
                {
                    // Null entries in the parameter array are not skipped here, and any null Value
                    // gets DBNull whatever the parameter's direction. The public SqlHelper skips
                    // null entries and gives DBNull only to Input and InputOutput parameters.
                    if (parameter.Value == null)
                        parameter.Value = DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            return command;
        }

        private static SqlCommand ProcedureCommand(SqlConnection connection, string spName, object[] parameterValues)
        {
            SqlCommand command = new SqlCommand(spName, connection) { CommandType = CommandType.StoredProcedure };
            // The parameters are derived from the server on every call. The public SqlHelper
            // caches each derived parameter set by connection string and procedure name.
            SqlCommandBuilder.DeriveParameters(command);
            int i = 0;
            foreach (SqlParameter parameter in command.Parameters)
            {
                if (parameter.Direction == ParameterDirection.ReturnValue)
                    continue;
                // This throws only when the values run short, so extra values are ignored, and a
                // null or empty values array throws as soon as the procedure has any parameter.
                // The public SqlHelper rejects any count mismatch and runs a call given no values
                // without assigning parameters.
                if (parameterValues == null || i >= parameterValues.Length)
                    throw new ArgumentException("Parameter count does not match parameter value count for " + spName);
                object value = parameterValues[i++];
                parameter.Value = value is IDataParameter ? ((IDataParameter)value).Value : value ?? DBNull.Value;
            }
            return command;
        }
    }
}
