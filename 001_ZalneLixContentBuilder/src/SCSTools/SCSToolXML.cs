/*
 * Wraps one XmlDocument and one XslCompiledTransform that all methods share. XML is loaded from a
 * string or from the rows of a data reader, can be extended with fragments, and is then passed
 * through a stylesheet loaded from a path. LoadXML and LoadXSL must both be called before
 * Transformation.
 */
using System.Xml;
using System.Xml.Xsl;
using System.Data.SqlClient;
using System.IO;

namespace ZalneLix.ContentBuilder.SCSTools
{
    public class SCSToolXML : SCSTool
    {
        private XmlDocument Xml;
        private XslCompiledTransform Xsl;

        public SCSToolXML()
        {
            Xml = new XmlDocument();
            // With no resolver, references to outside resources, such as external DTDs or
            // entities, are not fetched while loading.
            Xml.XmlResolver = null;
            Xsl = new XslCompiledTransform();
        }

        public XmlDocument Document
        {
            get
            {
                return Xml;
            }
        }

        public XmlDocument LoadXML(string fileXml)
        {
            Xml.LoadXml(fileXml);
            return Xml;
        }

        /// <summary>
        /// Concatenates the first column of every row inside one ROOT element and parses the
        /// result; rows "&lt;a/&gt;" and "&lt;b/&gt;" become
        /// "&lt;ROOT&gt;&lt;a/&gt;&lt;b/&gt;&lt;/ROOT&gt;". With no rows, the document is an empty
        /// ROOT.
        /// </summary>
        public XmlDocument LoadXML(SqlDataReader drXml)
        {
            try
            {
                var sb = new System.Text.StringBuilder("");

                sb.Append("<ROOT>");
                while (drXml.Read())
                {
                    sb.Append(drXml[0].ToString());
                }
                sb.Append("</ROOT>");

                Xml.LoadXml(sb.ToString());
            }
            finally
            {
                // The reader is closed even when Read or LoadXml throws.
                drXml.Close();
            }
            return Xml;
        }

        public XslCompiledTransform LoadXSL(string fileXsl)
        {
            Xsl.Load(fileXsl);
            return Xsl;
        }

        /// <summary>
        /// Appends the fragment as text to the root's inner XML, which reparses the whole content.
        /// It needs a document already loaded, and invalid markup throws XmlException.
        /// </summary>
        public XmlDocument AddXML(string strXml)
        {
            Xml.DocumentElement.InnerXml += strXml;
            return Xml;
        }

        public string Transformation()
        {
            StringWriter sw = new StringWriter();
            // The transform writes into a StringWriter with no XSLT arguments, and the text it
            // writes is returned.
            Xsl.Transform(Xml, null, (TextWriter)sw);
            return sw.ToString();
        }

        public void OperationDB()
        {
        }

        public void OperationXML()
        {
        }

        public void Logs()
        {
        }

        public void Emailing()
        {
        }

        public void MultiLanguage()
        {
        }
    }
}
