// Stand-in for BrandonHaynes.ModelAdapter (outside code that can't be had): DotNetNukeDataContext,
// the base of the modules' LINQ to SQL data contexts (CBSettingsContext, CBClassesDataContext).
// A small working replacement over System.Data.Linq.DataContext: it opens the connection it is
// given and, as its name says, adapts the mapped model to the DNN host, so that a table mapped as
// "dbo.ZalneLix_CB_Orders" is read from {databaseOwner}{objectQualifier}ZalneLix_CB_Orders, the
// name the module's DNN install script gives it (owner and qualifier from the default "data"
// provider in web.config, the same settings the SqlDataProviders put before procedure names).
// Only what the modules' models hold is adapted: tables and their columns (no associations,
// inheritance or mapped functions, which none of them has).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;
using System.Xml;
using DotNetNuke.Framework.Providers;

namespace BrandonHaynes.ModelAdapter
{
    public class DotNetNukeDataContext : DataContext
    {
        /// <summary>Opens the given connection string with the model of <paramref name="mapping"/>,
        /// its table names adapted to the host's database owner and object qualifier.</summary>
        public DotNetNukeDataContext(string connection, MappingSource mapping)
            : base(connection, DotNetNukeMappingSource.For(mapping))
        {
        }

        /// <summary>Uses an existing connection with the model of <paramref name="mapping"/>,
        /// its table names adapted to the host's database owner and object qualifier.</summary>
        public DotNetNukeDataContext(IDbConnection connection, MappingSource mapping)
            : base(connection, DotNetNukeMappingSource.For(mapping))
        {
        }
    }

    /// <summary>
    /// A mapping source that reads the model of another one and renames its tables
    /// "owner.Name" to {databaseOwner}{objectQualifier}Name, by writing the model out as a LINQ to
    /// SQL external mapping. With the usual settings (owner "dbo", no qualifier) the names do not
    /// change and the model is the original one.
    /// </summary>
    public sealed class DotNetNukeMappingSource : MappingSource
    {
        private const string MappingNamespace = "http://schemas.microsoft.com/linqtosql/mapping/2007";
        private static readonly Dictionary<MappingSource, Dictionary<string, DotNetNukeMappingSource>> Sources =
            new Dictionary<MappingSource, Dictionary<string, DotNetNukeMappingSource>>();

        private readonly MappingSource _inner;
        private readonly string _databaseOwner;
        private readonly string _objectQualifier;

        public DotNetNukeMappingSource(MappingSource inner, string databaseOwner, string objectQualifier)
        {
            if (inner == null) throw new ArgumentNullException("inner");
            _inner = inner;
            _databaseOwner = databaseOwner ?? "";
            _objectQualifier = objectQualifier ?? "";
        }

        /// <summary>The source for <paramref name="inner"/> under the host's current data provider
        /// settings; <paramref name="inner"/> itself when there are no settings to apply.</summary>
        public static MappingSource For(MappingSource inner)
        {
            if (inner == null) inner = new AttributeMappingSource();
            string owner, qualifier;
            if (!ReadHostSettings(out owner, out qualifier))
                return inner;
            string key = owner + "|" + qualifier;
            lock (Sources)
            {
                Dictionary<string, DotNetNukeMappingSource> byPrefix;
                if (!Sources.TryGetValue(inner, out byPrefix))
                    Sources[inner] = byPrefix = new Dictionary<string, DotNetNukeMappingSource>();
                DotNetNukeMappingSource source;
                if (!byPrefix.TryGetValue(key, out source))
                    byPrefix[key] = source = new DotNetNukeMappingSource(inner, owner, qualifier);
                return source;
            }
        }

        /// <summary>databaseOwner and objectQualifier of the default "data" provider, normalised as
        /// the SqlDataProviders do ("dbo" -> "dbo.", "dnn" -> "dnn_"). False when the host has no
        /// such provider configured.</summary>
        private static bool ReadHostSettings(out string owner, out string qualifier)
        {
            owner = qualifier = "";
            ProviderConfiguration configuration = ProviderConfiguration.GetProviderConfiguration("data");
            if (configuration == null || configuration.DefaultProvider == null)
                return false;
            Provider provider = configuration.Providers[configuration.DefaultProvider] as Provider;
            if (provider == null)
                return false;
            owner = provider.Attributes["databaseOwner"] ?? "";
            if (owner != "" && !owner.EndsWith(".")) owner += ".";
            qualifier = provider.Attributes["objectQualifier"] ?? "";
            if (qualifier != "" && !qualifier.EndsWith("_")) qualifier += "_";
            return true;
        }

        /// <summary>"dbo.ZalneLix_CB_Orders" -> owner + qualifier + "ZalneLix_CB_Orders".</summary>
        public string AdaptTableName(string mappedName)
        {
            string name = mappedName.Substring(mappedName.LastIndexOf('.') + 1);
            return _databaseOwner + _objectQualifier + name;
        }

        protected override MetaModel CreateModel(Type dataContextType)
        {
            MetaModel model = _inner.GetModel(dataContextType);
            List<MetaTable> tables = model.GetTables().ToList();
            if (tables.All(t => AdaptTableName(t.TableName) == t.TableName))
                return model;
            if (model.GetFunctions().Any())
                throw new NotSupportedException("DotNetNukeDataContext: mapped functions are not adapted.");

            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml))
            {
                writer.WriteStartElement("Database", MappingNamespace);
                if (model.DatabaseName != null)
                    writer.WriteAttributeString("Name", model.DatabaseName);
                writer.WriteAttributeString("Provider", model.ProviderType.AssemblyQualifiedName);
                foreach (MetaTable table in tables)
                {
                    MetaType type = table.RowType;
                    if (type.HasInheritance)
                        throw new NotSupportedException("DotNetNukeDataContext: mapped inheritance is not adapted (" + type.Name + ").");
                    writer.WriteStartElement("Table", MappingNamespace);
                    writer.WriteAttributeString("Name", AdaptTableName(table.TableName));
                    writer.WriteStartElement("Type", MappingNamespace);
                    writer.WriteAttributeString("Name", type.Type.FullName);
                    foreach (MetaDataMember member in type.PersistentDataMembers)
                    {
                        if (member.IsAssociation)
                            throw new NotSupportedException("DotNetNukeDataContext: mapped associations are not adapted (" + type.Name + "." + member.Name + ").");
                        WriteColumn(writer, member);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return XmlMappingSource.FromXml(xml.ToString()).GetModel(dataContextType);
        }

        private static void WriteColumn(XmlWriter writer, MetaDataMember member)
        {
            writer.WriteStartElement("Column", MappingNamespace);
            writer.WriteAttributeString("Name", member.MappedName);
            writer.WriteAttributeString("Member", member.Member.Name);
            if (member.StorageMember != null && member.StorageMember != member.Member)
                writer.WriteAttributeString("Storage", member.StorageMember.Name);
            if (member.DbType != null)
                writer.WriteAttributeString("DbType", member.DbType);
            if (member.Expression != null)
                writer.WriteAttributeString("Expression", member.Expression);
            WriteFlag(writer, "IsPrimaryKey", member.IsPrimaryKey);
            WriteFlag(writer, "IsDbGenerated", member.IsDbGenerated);
            WriteFlag(writer, "IsVersion", member.IsVersion);
            WriteFlag(writer, "IsDiscriminator", member.IsDiscriminator);
            WriteFlag(writer, "CanBeNull", member.CanBeNull);
            writer.WriteAttributeString("UpdateCheck", member.UpdateCheck.ToString());
            writer.WriteAttributeString("AutoSync", member.AutoSync.ToString());
            writer.WriteEndElement();
        }

        private static void WriteFlag(XmlWriter writer, string name, bool value)
        {
            writer.WriteAttributeString(name, value ? "true" : "false");
        }
    }
}
