/*
 * Serves web-service callbacks that fill checkbox tree views with content categories and authors,
 * and keeps each tree's checked IDs in session between calls. The two category builders read
 * classifications from the database through a LINQ data context. The settings variant builds the
 * whole tree at once from a module's default-category setting. The article variant returns one
 * level per call and relies on the client calling back as nodes expand. Each tree's checked set is
 * a session ArrayList of ID strings, seeded when the root level is requested and then flipped one
 * ID at a time by the matching toggle method, while createNode marks each node checked from either
 * an article's link rows or an ID list.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.SessionState;
using ZalneLix.CB.ComponentArt.Web.UI;
using DotNetNuke.Common;
using ZalneLix.ContentBuilder;
using ZalneLix.CB.Store.Utilities;
using DotNetNuke.Entities.Modules;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Summary description for CB_RolesService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class CB_RolesService : System.Web.Services.WebService
    {

        /// <summary>
        /// Session keys. Each tree's checked-ID ArrayList is stored under one of these, so a tree's
        /// build method and its toggle method must use the same key.
        /// </summary>
        String CheckedCategoriesValues = "CheckedCategoriesValues";
        String CheckedAuthorsValues = "CheckedAuthorsValues";
        String CheckedSettingsCategoriesValues = "CheckedSettingsCategoriesValues";
       

        [WebMethod(EnableSession = true)]
        public TreeViewWebServiceResponse BuildCategoriesTreeSettings(TreeViewWebServiceRequest request)
        {
            int moduleId = -1;
        
            TreeViewWebServiceResponse response = new TreeViewWebServiceResponse();
             

            response.Nodes.Clear();


            if (request.CustomParameter != "")
            {
                string strModuleId = request.CustomParameter;
                // CustomParameter carries the module ID, optionally in square brackets: "[42]"
                // becomes "42" and then 42. Without a usable value moduleId stays -1, and a
                // non-numeric value makes Convert.ToInt32 throw.
                strModuleId = strModuleId.Replace("[", "").Replace("]", "");
                if (!String.IsNullOrEmpty(strModuleId))
                    moduleId = Convert.ToInt32(strModuleId);
            }

            ModuleController objModules = new ModuleController();
            System.Collections.Hashtable moduleSettings = objModules.GetModuleSettings(moduleId);
            String cbCatVal = "";

            // The default-category setting holds a comma-separated list of classification IDs, so
            // "3,7" splits into "3" and "7". A missing setting leaves cbCatVal empty.
            if (moduleSettings[StoreConsts._c_Store_DefaultCategory] != null)
            {
                cbCatVal = moduleSettings[StoreConsts._c_Store_DefaultCategory].ToString();
            } 

            String[] arrCatVals = cbCatVal.Split(',');


            ArrayList arrCats = new ArrayList();
            // Every root request replaces the session list with the saved setting, so toggles made
            // earlier in the session are discarded. arrCats may keep duplicates because it only
            // serves membership checks, while arrChecked is de-duplicated.
            if (request.Node == null)
            {
                ArrayList arrChecked = null;
                arrChecked = new ArrayList();
                foreach (String catVal in arrCatVals)
                {
                    arrCats.Add(catVal);
                    if (arrChecked.IndexOf(catVal) == -1)
                    {
                        arrChecked.Add(catVal);
                    }
                }
                Session[CheckedSettingsCategoriesValues] = arrChecked;
            }

            // The whole tree is built on the root request. A request for a child node gets an
            // empty response, because every node already carries all of its children.
            if (request.Node == null)
            {
                recursiveFillTree(0, null, null, response, arrCats);
            }

            return response;
        }


        /// <summary>
        /// Depth-first build of the subtree under parentID. For each classification whose ParentID
        /// matches, a node is created, a recursive call fills its children, and the node is
        /// attached either to the response (top level, parentID 0) or to pNode. A top-level node is
        /// added to the response only after its subtree is complete. Each call opens its own data
        /// context and runs one query. Checked state comes from arrCats because the caller passes
        /// dtChecked as null.
        /// </summary>
        private void recursiveFillTree(int parentID, TreeViewNode pNode, DataTable dtChecked, TreeViewWebServiceResponse treCategories, ArrayList arrCats)
        {

            using (CBClassesDataContext _ZalneLix_CB_Classifications_db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    var classes = from p in _ZalneLix_CB_Classifications_db.ZalneLix_CB_Classifications
                                  where (p.ParentID == (parentID))
                                  select p;
                    foreach (ZalneLix_CB_Classification _classification in classes)
                    {
                        if (parentID == 0)
                        {
                            pNode = createNode(
                                                  _classification.Name,
                                                  _classification.ClassificationID.ToString(),
                                                  "",
                                                  false,
                                                  dtChecked,
                                                  true,
                                                  arrCats);

                            recursiveFillTree(_classification.ClassificationID, pNode, dtChecked, treCategories, arrCats);

                            treCategories.AddNode(pNode);
                        }
                        else
                        {
                            TreeViewNode childNode =
                                                   createNode(
                                                      _classification.Name,
                                                      _classification.ClassificationID.ToString(),
                                                      "",
                                                      false, 
                                                      dtChecked,
                                                      true,
                                                      arrCats);
                            pNode.Nodes.Add(childNode);
                            recursiveFillTree(_classification.ClassificationID, childNode, dtChecked, treCategories, arrCats);
                        }
                
                    }
                }
            
        }


        /// <summary>
        /// Categories
        /// </summary>
        [WebMethod(EnableSession = true)]
        public TreeViewWebServiceResponse BuildCategoriesTree(TreeViewWebServiceRequest request)
        {
            int articleId = -1;
            TreeViewWebServiceResponse response = new TreeViewWebServiceResponse();

            response.Nodes.Clear();

            
            if (request.CustomParameter != "")
            {
                string strArticleId = request.CustomParameter;
                strArticleId = strArticleId.Replace("[", "").Replace("]", "");
                if (!String.IsNullOrEmpty(strArticleId))
                    articleId = Convert.ToInt32(strArticleId);
            }

            // The article's existing classification links are loaded on every call, including
            // expansion requests. They are keyed on ClassificationID so that setCheckedNodes can
            // find a row by node value.
            SqlDataReader dr = DataProvider.Instance().ArticlesClassificationsGetByArticle(articleId);
            DataTable dtChecked = Globals.ConvertDataReaderToDataTable(dr);

            dtChecked.PrimaryKey = new DataColumn[] { dtChecked.Columns["ClassificationID"] };

            // The session list is seeded from the article's links only once per session, so later
            // root requests keep the user's toggles. It does not decide which nodes render checked
            // here, because createNode receives dtChecked.
            if (request.Node == null)
            {
                ArrayList arrCats = null;
                if (Session[CheckedCategoriesValues] == null)
                {
                    arrCats = new ArrayList();
                    foreach (DataRow checkedRow in dtChecked.Rows)
                    {
                        if (arrCats.IndexOf(checkedRow["ClassificationID"].ToString()) == -1)
                        {
                            arrCats.Add(checkedRow["ClassificationID"].ToString());
                        }
                    }
                    Session[CheckedCategoriesValues] = arrCats;
                }
            }

            using (CBClassesDataContext _ZalneLix_CB_Classifications_db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // Only one level is returned per call: the roots (ParentID 0) on the first
                // request, then the children of the expanded node, whose Value is its
                // classification ID.
                var classes = from p in _ZalneLix_CB_Classifications_db.ZalneLix_CB_Classifications
                              where (p.ParentID == (request.Node == null ? 0 : Convert.ToInt32(request.Node.Value)))
                              select p;

                foreach (ZalneLix_CB_Classification _classification in classes)
                {

                    // Root-level nodes get no checkbox and deeper levels do, so only non-root
                    // categories can show as checked.
                    response.AddNode(createNode(
                                          _classification.Name,
                                          _classification.ClassificationID.ToString(),
                                          "",
                                          false,
                                          dtChecked, (request.Node == null) ? false : true, null));

                }
            }
            return response;
        }

        [WebMethod(EnableSession = true)]
        public void SetNodeCheckedUncheckedSettings(string nodeId)
        {
            ArrayList arrCats;
            // Toggle: an ID already in the list is removed, otherwise it is added. With ["3","7"],
            // nodeId "7" gives ["3"], and a second call with "7" restores it. Writing the list
            // back matters when it was just created.
            if (Session[CheckedSettingsCategoriesValues] != null)
            {
                arrCats = (ArrayList)Session[CheckedSettingsCategoriesValues];
            }
            else
            {
                arrCats = new ArrayList();
            }
            if (arrCats.IndexOf(nodeId) != -1)
            {
                arrCats.RemoveAt(arrCats.IndexOf(nodeId));
            }
            else
            {
                arrCats.Add(nodeId);
            }
            Session[CheckedSettingsCategoriesValues] = arrCats;
        }

        [WebMethod(EnableSession = true)]
        public void SetNodeCheckedUnchecked(string nodeId)
        {
            ArrayList arrCats;
            if (Session[CheckedCategoriesValues] != null)
            {
                arrCats = (ArrayList)Session[CheckedCategoriesValues];
            }
            else
            {
                arrCats = new ArrayList();
            }
            // Same toggle as the settings variant, applied to the article-category list that
            // BuildCategoriesTree seeds.
            if (arrCats.IndexOf(nodeId) != -1)
            {
                arrCats.RemoveAt(arrCats.IndexOf(nodeId));
            }
            else
            {
                arrCats.Add(nodeId);
            }
            Session[CheckedCategoriesValues] = arrCats;
        }

        [WebMethod(EnableSession = true)]
        public TreeViewWebServiceResponse BuildAuthorsTree(TreeViewWebServiceRequest request)
        {
            int articleId = -1; 
            TreeViewWebServiceResponse response = new TreeViewWebServiceResponse();

          
            response.Nodes.Clear();


            if (request.CustomParameter != "")
            {
                string strArticleId = request.CustomParameter;
                strArticleId = strArticleId.Replace("[", "").Replace("]", "");
                if (!String.IsNullOrEmpty(strArticleId))
                    articleId = Convert.ToInt32(strArticleId);
            }

            // Authors form a flat list, so everything is built on the root request and expansion
            // requests return an empty response.
            if (request.Node == null)
            {

                SqlDataReader dr = (SqlDataReader)DataProvider.Instance().ZalneLix_CB_ArticlesAuthorsByZalneLix_CB_Articles(articleId);
                DataTable dtChecked = Globals.ConvertDataReaderToDataTable(dr);

                // AuthorID is the primary key, so setCheckedNodes can find an author's row by node
                // value. The session list is seeded once per session, as for categories.
                dtChecked.PrimaryKey = new DataColumn[] { dtChecked.Columns["AuthorID"] };

                ArrayList arrAuthors = null;
                if (Session[CheckedAuthorsValues] == null)
                {
                    arrAuthors = new ArrayList();
                    foreach (DataRow checkedRow in dtChecked.Rows)
                    {
                        if (arrAuthors.IndexOf(checkedRow["AuthorID"].ToString()) == -1) 
                        {
                            arrAuthors.Add(checkedRow["AuthorID"].ToString());
                        }
                    }
                    Session[CheckedAuthorsValues] = arrAuthors;
                }
                using (var db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    var authors = from p in db.ZalneLix_CB_AuthorInfos select p;
                    foreach (ZalneLix_CB_AuthorInfo author in authors)
                    {
                        // Each author node shows "FirstName LastName" with the author ID as its
                        // value. It is checked when the article already links that author.
                        response.AddNode(createNode(
                                              author.FirstName + " " + author.LastName,
                                              author.AuthorID.ToString(),
                                              "~/DesktopModules/ZalneLix.CB.ArticleBrowser/Images/User.gif",
                                              false,
                                              dtChecked,
                            true, null));

                    }
                }
            }
            return response;
        }

        [WebMethod(EnableSession = true)]
        public void SetAuthorNodeCheckedUnchecked(string nodeId)
        {
            ArrayList arrAuthors;
            if (Session[CheckedAuthorsValues] != null)
            {
                arrAuthors = (ArrayList)Session[CheckedAuthorsValues];
            }
            else
            {
                arrAuthors = new ArrayList();
            }
            if (arrAuthors.IndexOf(nodeId) != -1)
            {
                // Remove drops the first matching entry, which has the same effect as the
                // RemoveAt(IndexOf) used by the category toggles.
                arrAuthors.Remove(nodeId);
            }
            else
            {
                arrAuthors.Add(nodeId);
            }
            Session[CheckedAuthorsValues] = arrAuthors;
        }

        /// <summary>
        /// UseWebService lets the client request a node's children from the service when the node
        /// expands. A DataTable of checked rows takes precedence over the ID list. With neither,
        /// the node stays unchecked, and a node without a checkbox is never marked checked.
        /// </summary>
        private TreeViewNode createNode(String text, String value, String imageurl, Boolean expanded, DataTable dtChecked, Boolean showCheckBox, ArrayList arrCats)
        {
            TreeViewNode node = new TreeViewNode();
            node.Text = text;
            node.ImageUrl = imageurl;
            node.Expanded = expanded;
            node.Value = value;
            node.ShowCheckBox = showCheckBox;
            node.UseWebService = true;  
            if (dtChecked != null)
            {
                setCheckedNodes(dtChecked, node);
            }
            else if (arrCats != null)
            {
                if (arrCats.IndexOf(node.Value) != -1 && node.ShowCheckBox == true)
                {
                    node.Checked = true;
                }
            }
            return node;
        }

        private void setCheckedNodes(DataTable dtChecked, TreeViewNode node)
        {
            try
            {
                // Rows.Find searches the table's primary key, so callers must set PrimaryKey to
                // the ID column first. A missing row leaves the node unchecked.
                DataRow row = dtChecked.Rows.Find(node.Value);
                if (row != null && node.ShowCheckBox == true)
                {
                    node.Checked = true;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

       
    }
}
