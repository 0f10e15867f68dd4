// Stand-in for DotNetNuke.Common.Utilities.CBO (the DNN host): fills info objects from a data
// reader, each column into the writable property of the same name.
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
                if (property == null || !property.CanWrite || dr.IsDBNull(i))
                    continue;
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
    }
}
