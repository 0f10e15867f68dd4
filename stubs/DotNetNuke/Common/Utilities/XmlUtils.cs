// Stand-in for DotNetNuke.Common.Utilities.XmlUtils (the DNN host): building and reading
// simple XML elements.
using System.Xml;

namespace DotNetNuke.Common.Utilities
{
    public class XmlUtils
    {
        public static XmlElement CreateElement(XmlDocument document, string nodeName, string nodeValue)
        {
            XmlElement element = document.CreateElement(nodeName);
            element.InnerText = nodeValue;
            return element;
        }

        /// <summary>The child's text; the default when there is no such child or its text is empty.</summary>
        public static string GetNodeValue(XmlNode objNode, string nodeName, string defaultValue)
        {
            XmlNode child = objNode == null ? null : objNode[nodeName];
            return child == null || child.InnerText == "" ? defaultValue : child.InnerText;
        }
    }
}
