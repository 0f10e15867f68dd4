// Stand-in for DotNetNuke.Common.Utilities.XmlUtils (the DNN host): reading and writing the
// text of XML elements.
using System.Xml;

namespace DotNetNuke.Common.Utilities
{
    public class XmlUtils
    {
        /// <summary>The text of the node's child element of that name, or the default when there is none.</summary>
        public static string GetNodeValue(XmlNode objNode, string NodeName, string DefaultValue)
        {
            XmlNode child = objNode == null ? null : objNode.SelectSingleNode(NodeName);
            return child == null || string.IsNullOrEmpty(child.InnerText) ? DefaultValue : child.InnerText;
        }

        /// <summary>A new element of the document holding the given text.</summary>
        public static XmlElement CreateElement(XmlDocument objDoc, string NodeName, string NodeValue)
        {
            XmlElement element = objDoc.CreateElement(NodeName);
            element.InnerText = NodeValue ?? string.Empty;
            return element;
        }
    }
}
