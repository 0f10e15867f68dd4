// Stand-in for DotNetNuke.Common.Utilities.XmlUtils (the DNN host): reading values of XML nodes.
using System.Xml;

namespace DotNetNuke.Common.Utilities
{
    public class XmlUtils
    {
        /// <summary>The text of the node's child element of that name, or the default when there is none.</summary>
        public static string GetNodeValue(XmlNode objXMLNode, string NodeName, string DefaultValue)
        {
            XmlNode node = objXMLNode == null ? null : objXMLNode.SelectSingleNode(NodeName);
            return node == null ? DefaultValue : node.InnerText;
        }
    }
}
