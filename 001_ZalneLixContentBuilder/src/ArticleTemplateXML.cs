/*
 * Converts an article template between XML text and an object model made of a name, a description,
 * roles and tabs, where each tab holds columns. The string constructor loads the XML and walks it
 * once, filling ArrayLists with ArticleTemplateXMLRole and ArticleTemplateXMLTab objects; the
 * other constructor starts a model that holds only the approve tab. Callers change the lists
 * through the properties, and each read of XML builds a new document from those lists. Parsing
 * reads attributes and child nodes by position, not by name, and the writer emits them in the
 * order the parser expects.
 */
using System;
using System.Xml;
using System.Collections;

namespace ZalneLix.ContentBuilder
{
    public class ArticleTemplateXML
    {
        /// <summary>
        /// Holds the parsed input until the XML property replaces it with a document built from the
        /// current lists.
        /// </summary>
        XmlDocument _xmlTemplate;
        ArrayList _mTabs;
        string _mName;
        string _mDescription;
        ArrayList _mRoles;
        #region Constructors

        public ArticleTemplateXML(string xmlTempl)
        {
            _xmlTemplate = new XmlDocument();
            // With no resolver set, LoadXml does not fetch any external DTD or entity that the
            // text references.
            _xmlTemplate.XmlResolver = null;
            _xmlTemplate.LoadXml(xmlTempl);
            _mTabs = new ArrayList();
            _mRoles = new ArrayList(); 
            parseTemplate();
        }
        /// <summary>
        /// The result has no name, description or roles, and holds exactly one tab: the approve
        /// tab, with ID 2 and the fixed guid from Consts.
        /// </summary>
        public ArticleTemplateXML(string mainTabName, string approveTabName)
        {
            _xmlTemplate = new XmlDocument();
            _mTabs = new ArrayList();
            _mRoles = new ArrayList();
            addTab(approveTabName, 2, Consts.C_APPROVE_TAB_CONTENT_GUID);
        }
        #endregion

        #region Parsing the Template
        /// <summary>
        /// Only the first template element is read, and its first two child nodes must be the roles
        /// and tabs containers. A missing element or child makes the chained access throw, and a
        /// comment node placed before them would shift every position.
        /// </summary>
        private void parseTemplate()
        {
            XmlNodeList elems = _xmlTemplate.GetElementsByTagName("template");
            XmlAttributeCollection attrCol = elems[0].Attributes;
            //Set the template Name:
            _mName = attrCol[0].Value;
            // The indexer throws when there is no second attribute, so the count is checked; a
            // template without a description leaves _mDescription null.
            if (attrCol.Count > 1)
                _mDescription = attrCol[1].Value;
            //Set the roles
            parseRoles(elems[0].ChildNodes[0].ChildNodes);
            //Parse the tabs
            parseTabs(elems[0].ChildNodes[1].ChildNodes);
        }
        /// <summary>
        /// Each role element must have its name, role id and portal id as its first three
        /// attributes, in that order. A non-numeric id makes Convert.ToInt32 throw FormatException,
        /// and a missing attribute throws on .Value.
        /// </summary>
        private void parseRoles(XmlNodeList xmlroles)
        {
            
            for (int i = 0; i < xmlroles.Count; i++)
            {
                //Set Role Name : 
                XmlAttributeCollection attrCol = xmlroles[i].Attributes;
                ArticleTemplateXMLRole role = new ArticleTemplateXMLRole()
                {
                    RoleName = attrCol[0].Value,
                    RoleId = Convert.ToInt32(attrCol[1].Value),
                    PortalId = Convert.ToInt32(attrCol[2].Value) 
                };
                _mRoles.Add(role);
            }
        }
        private void addTab(string tabName, int iD, string tabGuid)
        {
            ArticleTemplateXMLTab tab = new ArticleTemplateXMLTab()
            {
                Name = tabName,
                ID = iD, 
                Guid=tabGuid
            };
            _mTabs.Add(tab);
        }
        /// <summary>
        /// Tab attributes are read by position as name, ID and guid. The ID read here is kept only
        /// until the XML property renumbers the tabs.
        /// </summary>
        private void parseTabs(XmlNodeList xmltabs)
        {
            for (int i = 0; i < xmltabs.Count; i++)
            {
                XmlAttributeCollection attrCol = xmltabs[i].Attributes;
                ArticleTemplateXMLTab tab = new ArticleTemplateXMLTab()
                {
                    Name = attrCol[0].Value,
                    ID = Convert.ToInt32(attrCol[1].Value),
                    Guid = attrCol[2].Value
                };
                // Indexing past the end of ChildNodes returns null instead of throwing, so a tab
                // with no children gets no columns. Only the first child is treated as the columns
                // container.
                if (xmltabs[i].ChildNodes[0] != null)
                    parseColumns(ref tab, xmltabs[i].ChildNodes[0].ChildNodes);
                _mTabs.Add(tab);
            }
        }
        /// <summary>
        /// The first three attributes (id, name, type) are required; later ones are optional and
        /// counted. For example, a column with four attributes gets a DefaultValue but keeps null
        /// Width and Height.
        /// </summary>
        private void parseColumns(ref ArticleTemplateXMLTab tab, XmlNodeList xmlcolumns)
        {
            for (int i = 0; i < xmlcolumns.Count; i++)
            {
                XmlAttributeCollection attrCol = xmlcolumns[i].Attributes;
                ArticleTemplateXMLColumn column = new ArticleTemplateXMLColumn()
                {
                    ID = Convert.ToInt32(attrCol[0].Value),
                    Name = attrCol[1].Value,
                    Type = attrCol[2].Value
                };
                if (attrCol.Count>3)
                    column.DefaultValue = attrCol[3].Value;
                if (attrCol.Count > 4)
                    column.Width = attrCol[4].Value;
                if (attrCol.Count > 5)
                    column.Height = attrCol[5].Value;
                tab.Columns.Add(column);
            }
        }
 
        #endregion

        #region Properties
        /// <summary>
        /// The setters replace a whole list. PrepareXML casts every item in its foreach loops, so
        /// an item of another type throws InvalidCastException when XML is read.
        /// </summary>
        public ArrayList Roles
        {
            get { return _mRoles; }
            set { _mRoles = value; }
        }
        public ArrayList Tabs
        {
            get { return _mTabs; }
            set { _mTabs = value; }
        }
        public string Name
        {
            get { return _mName; }
            set { _mName = value; }
        }
        public string Description
        {
            get { return _mDescription; }
            set { _mDescription = value; }
        }
        /// <summary>
        /// Every read rebuilds the document, so the text reflects the lists as they are at that
        /// moment, and the previously loaded document is discarded.
        /// </summary>
        public string XML
        {
            get
            {
                PrepareXML();
                return _xmlTemplate.InnerXml;
            }
        }
        #endregion

        /// <summary>
        /// Writes the template element with its name and description, then the roles, then the tabs
        /// with their columns. Tab IDs and column ids are renumbered from 1: tabs stored with IDs 2
        /// and 7 come out as 1 and 2, and each tab's columns restart at 1.
        /// </summary>
        private void PrepareXML()
        {
            _xmlTemplate = new XmlDocument();

            // The declaration is added first, so it comes before the template root element.
            _xmlTemplate.PrependChild(_xmlTemplate.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            XmlElement templateNode = _xmlTemplate.CreateElement("template");
            //Name
            templateNode.SetAttribute("name", _mName);
            //Description
            templateNode.SetAttribute("description", _mDescription);
            //Roles
            XmlElement RolesNode = _xmlTemplate.CreateElement("roles");
            XmlElement RoleNode;
            foreach (ArticleTemplateXMLRole role in Roles)
            {
                RoleNode = _xmlTemplate.CreateElement("role");
                RoleNode.SetAttribute("RoleName", role.RoleName);
                RoleNode.SetAttribute("RoleId", role.RoleId.ToString());
                RoleNode.SetAttribute("PortalId", role.PortalId.ToString());
                RolesNode.AppendChild(RoleNode);
            }
            templateNode.AppendChild(RolesNode);
            //Tabs
            XmlElement tabsNode = _xmlTemplate.CreateElement("tabs");
            //First add the tabs and give them unique id
            int tabID = 1;
            foreach (ArticleTemplateXMLTab tab in Tabs)
            {
                XmlElement tabNode = _xmlTemplate.CreateElement("tab");
                //Add tab name
                tabNode.SetAttribute("name", tab.Name);
                tabNode.SetAttribute("ID", tabID.ToString());
                tabNode.SetAttribute("guid", tab.Guid);

                //Increment the next id
                tabID++;
                //Add tab columns
                XmlElement tabColumnsNode = _xmlTemplate.CreateElement("columns");
                //Add the columns and give them unique id
                int colID = 1;
                foreach (ArticleTemplateXMLColumn column in tab.Columns)
                {
                    XmlElement columnNode = _xmlTemplate.CreateElement("column");
                    //Add id
                    columnNode.SetAttribute("id", colID.ToString());
                    //Add column name
                    columnNode.SetAttribute("name", column.Name);
                    //Add type
                    columnNode.SetAttribute("type", column.Type);
                    //Add default value
                    columnNode.SetAttribute("defaultValue", column.DefaultValue);

                    // Width and Height are typed object, so they are written through ToString, and
                    // only when they are set.
                    if (column.Width != null)
                        columnNode.SetAttribute("width", column.Width.ToString());
                    if (column.Height != null)
                        columnNode.SetAttribute("height", column.Height.ToString());
                    //Increment the next id
                    colID++;
                    tabColumnsNode.AppendChild(columnNode);
                }
                tabNode.AppendChild(tabColumnsNode);
                tabsNode.AppendChild(tabNode);
            }
            templateNode.AppendChild(tabsNode);
            _xmlTemplate.AppendChild(templateNode);
        }
    }
}
