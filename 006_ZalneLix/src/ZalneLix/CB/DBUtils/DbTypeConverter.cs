/*
 * Maps a .NET type or a DbType to the matching SQL Server, OLE DB and ODBC parameter types. The
 * Type overloads first turn the type's full name into a DbType, then hand that DbType to the
 * DbType overloads. Those all call one private switch that fills in all three provider types at
 * once, and each overload returns the one it needs. The class keeps no state, and a type with no
 * mapping ends in a plain Exception rather than a fallback value.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data;

namespace ZalneLix.CB.DBUtils
{
/// <summary>used to convert database type to other types.</summary>
public abstract class DbTypeConverter
{
    //-------------------------------------------------------------------------
    /// <summary>Convert a dbtype to other three types.</summary>
    private static void ConvertDbTypeToOther(DbType dbType, out SqlDbType sqlDbType, out OleDbType oleDbType, out OdbcType odbcType)
    {
        // Every case assigns all three out parameters before it breaks, because C# requires out
        // values to be set on each normal return; the throwing branches need none. For example,
        // DbType.Int32 gives Int, Integer and Int.
        switch (dbType)
        {
        case DbType.Boolean:
            sqlDbType = SqlDbType.Bit;
            oleDbType = OleDbType.Boolean;
            odbcType = OdbcType.Bit;
            break;
        case DbType.Byte:
            sqlDbType = SqlDbType.TinyInt;
            oleDbType = OleDbType.UnsignedTinyInt;
            odbcType = OdbcType.TinyInt;
            break;
        case DbType.Binary:
            sqlDbType = SqlDbType.VarBinary;
            oleDbType = OleDbType.VarBinary;
            odbcType = OdbcType.Binary;
            break;
        // DateTime becomes DBTimeStamp for OLE DB, which carries both a date and a time.
        case DbType.DateTime:
            sqlDbType = SqlDbType.DateTime;
            oleDbType = OleDbType.DBTimeStamp;
            odbcType = OdbcType.DateTime;
            break;
        case DbType.Decimal:
            sqlDbType = SqlDbType.Decimal;
            oleDbType = OleDbType.Decimal;
            odbcType = OdbcType.Numeric;
            break;
        // SQL Server Float is the 8-byte floating type, so Double maps to it and Single maps to
        // the 4-byte Real.
        case DbType.Double:
            sqlDbType = SqlDbType.Float;
            oleDbType = OleDbType.Double;
            odbcType = OdbcType.Double;
            break;
        case DbType.Single:
            sqlDbType = SqlDbType.Real;
            oleDbType = OleDbType.Single;
            odbcType = OdbcType.Real;
            break;
        case DbType.Guid:
            sqlDbType = SqlDbType.UniqueIdentifier;
            oleDbType = OleDbType.Guid;
            odbcType = OdbcType.UniqueIdentifier;
            break;
        case DbType.Int16:
            sqlDbType = SqlDbType.SmallInt;
            oleDbType = OleDbType.SmallInt;
            odbcType = OdbcType.SmallInt;
            break;
        case DbType.Int32:
            sqlDbType = SqlDbType.Int;
            oleDbType = OleDbType.Integer;
            odbcType = OdbcType.Int;
            break;
        case DbType.Int64:
            sqlDbType = SqlDbType.BigInt;
            oleDbType = OleDbType.BigInt;
            odbcType = OdbcType.BigInt;
            break;
        // Any request for DbType.Object ends in an exception here, so GetSqlType(typeof(object))
        // also throws, even though ConvertToDbType maps System.Object without error.
        case DbType.Object:
            sqlDbType = SqlDbType.Variant;
            oleDbType = OleDbType.Variant;
            odbcType = OdbcType.Image;
            throw new Exception("I don't know what is Object in Asa");
        case DbType.String:
            sqlDbType = SqlDbType.NVarChar;
            oleDbType = OleDbType.VarWChar;
            odbcType = OdbcType.NVarChar;
            break;
        // DbType.Time maps to the SQL Server Time type, a time of day.
        case DbType.Time:
            sqlDbType = SqlDbType.Time;
            oleDbType = OleDbType.DBTime;
            odbcType = OdbcType.Time;
            break;
        // For the unsigned types, OLE DB keeps its unsigned variants, ODBC gets the next wider
        // type, and SQL Server gets the signed type of the same width: UInt16 becomes SmallInt,
        // UnsignedSmallInt and Int.
        case DbType.UInt16:
            sqlDbType = SqlDbType.SmallInt;
            oleDbType = OleDbType.UnsignedSmallInt;
            odbcType = OdbcType.Int;
            break;
        case DbType.UInt32:
            sqlDbType = SqlDbType.Int;
            oleDbType = OleDbType.UnsignedInt;
            odbcType = OdbcType.BigInt;
            break;
        case DbType.UInt64:
            sqlDbType = SqlDbType.BigInt;
            oleDbType = OleDbType.UnsignedBigInt;
            odbcType = OdbcType.Numeric;
            break;
        case DbType.AnsiString:
            sqlDbType = SqlDbType.VarChar;
            oleDbType = OleDbType.VarChar;
            odbcType = OdbcType.VarChar;
            break;
        case DbType.AnsiStringFixedLength:
            sqlDbType = SqlDbType.Char;
            oleDbType = OleDbType.Char;
            odbcType = OdbcType.Char;
            break;
        // Currency is sent to ODBC as Decimal, while SQL Server and OLE DB
        // keep Money and Currency.
        case DbType.Currency:
            sqlDbType = SqlDbType.Money;
            oleDbType = OleDbType.Currency;
            odbcType = OdbcType.Decimal;
            break;
        // Date shares SqlDbType.DateTime with DateTime, while OLE DB and ODBC get date-only types.
        case DbType.Date:
            sqlDbType = SqlDbType.DateTime;
            oleDbType = OleDbType.DBDate;
            odbcType = OdbcType.Date;
            break;
        case DbType.SByte:
            sqlDbType = SqlDbType.TinyInt;
            oleDbType = OleDbType.TinyInt;
            odbcType = OdbcType.TinyInt;
            break;
        case DbType.StringFixedLength:
            sqlDbType = SqlDbType.NChar;
            oleDbType = OleDbType.WChar;
            odbcType = OdbcType.NChar;
            break;
        // VarNumeric becomes Variant on SQL Server but a numeric type for OLE DB and ODBC.
        case DbType.VarNumeric:
            sqlDbType = SqlDbType.Variant;
            oleDbType = OleDbType.VarNumeric;
            odbcType = OdbcType.Numeric;
            break;
        // DbType members not listed above, such as Xml, DateTime2 and DateTimeOffset, reach this
        // branch and throw.
        default:
            throw new Exception("Convertion of NsDbType is not implemented");
        }
    }
    //-------------------------------------------------------------------------
    private static DbType ConvertToDbType(Type type)
    {
        // String is returned only when FullName is null, for example for a generic type parameter.
        // Every other unmatched name throws.
        DbType retVal = DbType.String;  // Default type.
        String typeName = type.FullName;
        if (typeName == null)
            return retVal;
        // Matching is by exact full-name string, so a nullable such as int? fails to match and
        // throws, because its full name is the System.Nullable`1 form rather than System.Int32.
        // Types like System.Char or System.TimeSpan throw as well.
        switch (typeName)
        {
        case "System.Boolean":
            return DbType.Boolean;
        case "System.Byte":
            return DbType.Byte;
        // "System.Byte[]" is the full name of byte[], so a byte array maps to Binary and then to
        // VarBinary, VarBinary and Binary.
        case "System.Byte[]":
            return DbType.Binary;
        case "System.DateTime":
            return DbType.DateTime;
        case "System.Decimal":
            return DbType.Decimal;
        case "System.Double":
            return DbType.Double;
        case "System.Single":
            return DbType.Single;
        case "System.Guid":
            return DbType.Guid;
        case "System.Int16":
            return DbType.Int16;
        case "System.Int32":
            return DbType.Int32;
        case "System.Int64":
            return DbType.Int64;
        case "System.Object":
            return DbType.Object;
        case "System.String":
            return DbType.String;
        case "System.UInt16":
            return DbType.UInt16;
        case "System.UInt32":
            return DbType.UInt32;
        case "System.UInt64":
            return DbType.UInt64;
        case "System.Currency":
            return DbType.Currency;
        case "System.SByte":
            return DbType.SByte;
        default:
            throw new Exception("Convertion of NsDbType is not implemented");
        }
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a type to Odbc type</summary>
    public static OdbcType GetOdbcType(DbType dbType)
    {
        SqlDbType sqlDbType;
        OleDbType oleDbType;
        OdbcType odbcType;
        // All three provider types are computed and two are discarded, so this overload throws for
        // the same DbType values as the shared switch.
        ConvertDbTypeToOther(dbType, out sqlDbType, out oleDbType, out odbcType);
        return odbcType;
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a type to odbc type.</summary>
    public static OdbcType GetOdbcType(Type type)
    {
        // Example trace: typeof(int) has full name "System.Int32", which gives DbType.Int32 and
        // then OdbcType.Int.
        return DbTypeConverter.GetOdbcType(ConvertToDbType(type));
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a type to OleDb type.</summary>
    public static OleDbType GetOleDbType(Type type)
    {
        // Example trace: typeof(double) gives DbType.Double and then OleDbType.Double. An unlisted
        // type throws before the OLE DB lookup runs.
        return DbTypeConverter.GetOleDbType(ConvertToDbType(type));
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a database type to OleDb type.</summary>
    public static OleDbType GetOleDbType(DbType dbType)
    {
        SqlDbType sqlDbType;
        OleDbType oleDbType;
        OdbcType odbcType;
        // The result depends only on the oleDbType column of the shared switch. Changing a case
        // there changes every caller of this overload and of the Type overload.
        ConvertDbTypeToOther(dbType, out sqlDbType, out oleDbType, out odbcType);
        return oleDbType;
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a type to a sqlserver type.</summary>
    public static SqlDbType GetSqlType(Type type)
    {
        // Example trace: typeof(string) gives DbType.String and then NVarChar. typeof(DateTime)
        // gives DbType.DateTime and then SqlDbType.DateTime.
        return DbTypeConverter.GetSqlType(ConvertToDbType(type));
    }
    //-------------------------------------------------------------------------
    /// <summary>Convert a database type to Sql data type. maybe some information will be lost,
    /// because it will convert three data type to sql type, and of course as a result of
    /// four different database type, converting to a same sql type, some specific information
    /// will be lost.</summary>
    public static SqlDbType GetSqlType(DbType dbType)
    {
        SqlDbType sqlDbType;
        OleDbType oleDbType;
        OdbcType odbcType;
        // Several DbTypes collapse to one SQL Server type here. Byte and SByte both give TinyInt,
        // and UInt64 and Int64 both give BigInt, so the result cannot be turned back into the
        // original DbType.
        ConvertDbTypeToOther(dbType, out sqlDbType, out oleDbType, out odbcType);
        return sqlDbType;
    }
}
}
