// Stand-in for DotNetNuke.Common.Utilities.Null (the DNN host): the "no value" markers of each
// type, and their exchange with database nulls.
using System;

namespace DotNetNuke.Common.Utilities
{
    public class Null
    {
        public static int NullInteger { get { return -1; } }
        public static string NullString { get { return string.Empty; } }
        public static DateTime NullDate { get { return DateTime.MinValue; } }
        public static bool NullBoolean { get { return false; } }
        public static decimal NullDecimal { get { return decimal.MinValue; } }
        public static double NullDouble { get { return double.MinValue; } }
        public static Guid NullGuid { get { return Guid.Empty; } }

        /// <summary>Returns the replacement when the field is null or its type's null marker.</summary>
        public static object GetNull(object field, object objDBNull)
        {
            if (field == null || field == DBNull.Value)
                return objDBNull;
            if (field is int && (int)field == NullInteger) return objDBNull;
            if (field is DateTime && (DateTime)field == NullDate) return objDBNull;
            if (field is string && (string)field == NullString) return objDBNull;
            if (field is decimal && (decimal)field == NullDecimal) return objDBNull;
            if (field is double && (double)field == NullDouble) return objDBNull;
            if (field is Guid && (Guid)field == NullGuid) return objDBNull;
            return field;
        }
    }
}
