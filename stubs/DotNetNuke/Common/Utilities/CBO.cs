// Stand-in for DotNetNuke.Common.Utilities.CBO (the DNN host): fills info objects from a data
// reader, each column into the writable property of the same name; a database null gives the
// property its type's null value (Null: -1, "", DateTime.MinValue, ...), as the host does.
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace DotNetNuke.Common.Utilities
{
    public class CBO
    {
        /// <summary>The first row as an object, or null when there is none; closes the reader.</summary>
        public static object FillObject(IDataReader dr, Type objType)
        {
            using (dr)
                return dr.Read() ? CreateObject(dr, objType) : null;
        }

        /// <summary>Every row as an object; closes the reader.</summary>
        public static ArrayList FillCollection(IDataReader dr, Type objType)
        {
            ArrayList list = new ArrayList();
            using (dr)
                while (dr.Read())
                    list.Add(CreateObject(dr, objType));
            return list;
        }

        private static object CreateObject(IDataReader dr, Type objType)
        {
            object obj = Activator.CreateInstance(objType);
            for (int i = 0; i < dr.FieldCount; i++)
            {
                PropertyInfo property = objType.GetProperty(dr.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                    continue;
                if (dr.IsDBNull(i))
                {
                    property.SetValue(obj, NullValue(property.PropertyType), null);
                    continue;
                }
                Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = dr.GetValue(i);
                if (target.IsEnum)
                    value = value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
                else if (!target.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, target);
                property.SetValue(obj, value, null);
            }
            return obj;
        }

        /// <summary>The type's null value: Null's marker for its type, false, or null (nullable and other types).</summary>
        private static object NullValue(Type type)
        {
            if (type == typeof(string)) return Null.NullString;
            if (type == typeof(int)) return Null.NullInteger;
            if (type == typeof(DateTime)) return Null.NullDate;
            if (type == typeof(bool)) return Null.NullBoolean;
            if (type == typeof(decimal)) return Null.NullDecimal;
            if (type == typeof(double)) return Null.NullDouble;
            if (type == typeof(Guid)) return Null.NullGuid;
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        }
    }
}
