/*
 * Checks how DbTypeConverter maps CLR types and DbType values to SQL Server, OLE DB and ODBC
 * types. This covers direct mappings, unsigned 32-bit values that stay Int on SQL Server but
 * become BigInt on ODBC, and a plain Exception for a type it has no entry for.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using Xunit;
using ZalneLix.CB.DBUtils;

namespace ZalneLix.Tests
{
    public class DbTypeConverterTests
    {
        [Fact]
        public void ClrTypesMapToEachProvidersType()
        {
            Assert.Equal(SqlDbType.Int, DbTypeConverter.GetSqlType(typeof(int)));
            Assert.Equal(SqlDbType.Bit, DbTypeConverter.GetSqlType(typeof(bool)));
            Assert.Equal(OleDbType.DBTimeStamp, DbTypeConverter.GetOleDbType(typeof(DateTime)));
            Assert.Equal(OdbcType.Binary, DbTypeConverter.GetOdbcType(typeof(byte[])));
        }

        [Fact]
        public void UnsignedTypesKeepTheSignedSqlTypeButWidenOnOdbc()
        {
            // UInt32 keeps SqlDbType.Int, while ODBC takes BigInt, which holds the whole range up
            // to 4294967295.
            Assert.Equal(SqlDbType.Int, DbTypeConverter.GetSqlType(DbType.UInt32));
            Assert.Equal(OdbcType.BigInt, DbTypeConverter.GetOdbcType(DbType.UInt32));
        }

        [Fact]
        public void TimeAndCurrencyKeepTheirKind()
        {
            Assert.Equal(SqlDbType.Time, DbTypeConverter.GetSqlType(DbType.Time));
            Assert.Equal(OdbcType.Decimal, DbTypeConverter.GetOdbcType(DbType.Currency));
        }

        [Fact]
        public void UnlistedTypesAreRefused()
        {
            // int? is its own type, not int. Assert.Throws needs exactly Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => DbTypeConverter.GetSqlType(typeof(int?)));
        }
    }
}
