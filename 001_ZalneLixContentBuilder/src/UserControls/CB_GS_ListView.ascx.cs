/*
 * Edits permissions for one classification on one portal: two on/off switches (show comments, show
 * ratings) and ten role lists, each tied to a permission definition name such as
 * C_PERM_EDITARTICLES_ROLES. The category comes from the session key SelectedCategoriesNode and
 * the portal from SelectedPortalID. Setting SelectedPortalID rebinds every list box to that
 * portal's roles and then marks the roles already stored. Every save first deletes the stored rows
 * for a permission name, classification and portal, then inserts the new rows. Saves come from the
 * update button, which reads the controls, or from a callback whose parameter carries the
 * selections as text.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZalneLix.CB.ComponentArt.Web.UI;
using System.Web.UI;
using System.Data.SqlClient;

using DotNetNuke;
using DotNetNuke.Security.Roles;
using DotNetNuke.UI.UserControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_GS_ListView : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// Holds -1 until a portal is chosen. It is the portal used for role lookups and permission
        /// loads, and the fallback for saves when the session holds no SelectedPortalID.
        /// </summary>
        private int mSelectedPortalID = -1;

        protected LinkButton cmdUpdate;

        protected LabelControl lblShowComments;
        protected LabelControl lblRatingsOnOff;
        protected LabelControl lblAddNewArticleRoles;
        protected LabelControl lblEditArticlesRoles;
        protected LabelControl lblApproveArticlesRoles;
        protected LabelControl lblDeleteArticlesRoles;
        protected LabelControl lblCommentsRoles;
        protected LabelControl lblRatingRoles;
        protected LabelControl lblClassification;
        protected LabelControl lblPublishArticlesRoles;

        protected CheckBox chbShowComments;
        protected CheckBox chbRatingsOnOff;

        protected ListBox lstAddNewArticleRoles;
        protected ListBox lstEditArticlesRoles;
        protected ListBox lstApproveArticlesRoles;
        protected ListBox lstDeleteArticlesRoles;
        protected ListBox lstCommentsRoles;
        protected ListBox lstRatingRoles;
        protected ListBox lstPublishArticlesRoles;
        protected ListBox lstViewArticlesRoles;
        protected ListBox lstViewSubscriberRoles;
        protected ListBox lstEditingComments;

        protected CallBack UpdateCallback;
        protected PlaceHolder pcSaveMessage;

        private string mCategoryId = null;
        /// <summary>
        /// The getter pulls the ID from the session the first time it is read. The setter also
        /// refreshes lblClassification with the classification's name.
        /// </summary>
        public string CategoryId
        {
            get
            {
                if ((mCategoryId == null) && (Session["SelectedCategoriesNode"] != null))
                {
                    // The assignment goes through the property rather than the field, so the label
                    // is refreshed as well.
                    CategoryId = Session["SelectedCategoriesNode"].ToString();
                }

                return mCategoryId;
            }
            set
            {
                mCategoryId = value;
                // The lookup expects the ID to convert to an integer and to match a classification
                // row. That row's Name fills the {0} placeholder of the localized
                // lblClassification text.
                if(mCategoryId != String.Empty)
                {
                    DataProvider Provider = DataProvider.Instance();
                    SqlDataReader dr = Provider.ClassificationsSelectOne(Convert.ToInt32(mCategoryId));
                    DataTable catDataSource = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                    lblClassification.Text = DotNetNuke.Services.Localization.Localization.GetString("lblClassification", this.LocalResourceFile);
                    lblClassification.Text = string.Format(lblClassification.Text, catDataSource.Rows[0]["Name"].ToString());
                }
            }
        }

        public Int32 SelectedPortalID
        {
            get
            {
                return mSelectedPortalID;
            }
            // The label is refreshed when a category sits in the session, then all role lists are
            // rebound and the stored permissions are reapplied. Set CategoryId first, because the
            // permission loads read mCategoryId.
            set
            {
                mSelectedPortalID = value;
                if (Session["SelectedCategoriesNode"] != null)
                {
                    DataProvider Provider = DataProvider.Instance();
                    SqlDataReader dr = Provider.ClassificationsSelectOne(Convert.ToInt32(mCategoryId));
                    DataTable catDataSource = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                    lblClassification.Text = DotNetNuke.Services.Localization.Localization.GetString("lblClassification", this.LocalResourceFile);
                    lblClassification.Text = string.Format(lblClassification.Text, catDataSource.Rows[0]["Name"].ToString());
                }

                FillListBoxes();
                LoadAllPermissions();
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // On every request the category in the session wins over the stored one, so the label
            // follows whatever tree node was selected last.
            if (Session["SelectedCategoriesNode"] != null)
            {
                if (CategoryId != Session["SelectedCategoriesNode"].ToString())
                {
                    CategoryId = Session["SelectedCategoriesNode"].ToString();
                }

                DataProvider Provider = DataProvider.Instance();
                SqlDataReader dr = Provider.ClassificationsSelectOne(Convert.ToInt32(mCategoryId));
                DataTable catDataSource = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                lblClassification.Text = DotNetNuke.Services.Localization.Localization.GetString("lblClassification", this.LocalResourceFile);
                lblClassification.Text = string.Format(lblClassification.Text, catDataSource.Rows[0]["Name"].ToString());
            }

            // This runs on the first load only, so later postbacks keep the selections the user
            // posted.
            if (!Page.IsPostBack)
            {
                FillListBoxes();
                LoadAllPermissions();
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            UpdateCallback.AppKey = Consts.C_APP_KEY;
        }

        private void InitializeComponent()
        {
            this.UpdateCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.UpdateCallback_Callback);
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected void cmdUpdate_Click(object sender, EventArgs e)
        {
            SaveAllPermisions();
        }

        /// <summary>
        /// Binds the box to the roles of mSelectedPortalID, with RoleName as the text and RoleID as
        /// the value. A localized "for all" entry with value -1 is always inserted at the top, even
        /// when no roles come back.
        /// </summary>
        private void GetRolesForListBox(ref ListBox plstBox)
        {
            DotNetNuke.Security.Roles.RoleController rc = new DotNetNuke.Security.Roles.RoleController();

            System.Collections.ArrayList roles = rc.GetPortalRoles(mSelectedPortalID);
            if (roles != null)
            {
                plstBox.DataTextField = "RoleName";
                plstBox.DataValueField = "RoleID";
                plstBox.DataSource = roles;
                plstBox.DataBind();
            }

            String strForAll = DotNetNuke.Services.Localization.Localization.GetString("ForAllItem", this.LocalResourceFile);
            ListItem ForAllItem = new ListItem(strForAll, "-1");
            // If selected, the "-1" entry is saved like any other role ID.
            plstBox.Items.Insert(0, ForAllItem);
        }

        private void FillListBoxes()
        {
            GetRolesForListBox(ref lstAddNewArticleRoles);
            GetRolesForListBox(ref lstEditArticlesRoles);
            GetRolesForListBox(ref lstApproveArticlesRoles);
            GetRolesForListBox(ref lstDeleteArticlesRoles);
            GetRolesForListBox(ref lstCommentsRoles);
            GetRolesForListBox(ref lstRatingRoles);
            GetRolesForListBox(ref lstPublishArticlesRoles);

            GetRolesForListBox(ref lstViewArticlesRoles);
            GetRolesForListBox(ref lstViewSubscriberRoles);
            GetRolesForListBox(ref lstEditingComments);
        }

        /// <summary>
        /// Unlike GetRolesForListBox, this fills the Available side of a dual list and uses the
        /// module's own PortalId rather than mSelectedPortalID.
        /// </summary>
        private void GetRolesForDualListControl(ref DotNetNuke.UI.UserControls.DualListControl plstBox)
        {
            DotNetNuke.Security.Roles.RoleController rc = new DotNetNuke.Security.Roles.RoleController();
            System.Collections.ArrayList roles = rc.GetPortalRoles(PortalId);
            if (roles != null)
            {
                plstBox.DataTextField = "RoleName";
                plstBox.DataValueField = "RoleID";
                plstBox.Available = roles;
                plstBox.DataBind();
            }
        }

        /// <summary>
        /// Saves the two switches and the ten role lists from the current control state, in a fixed
        /// order, and each call replaces the stored rows for its name. An exception is logged and
        /// rethrown, and any permissions saved before the failure stay saved.
        /// </summary>
        public void SaveAllPermisions()
        {
            try
            {
                SaveBooleanPermission("C_PERM_SHOW_COMMENTS", chbShowComments.Checked);
                SaveBooleanPermission("C_PERM_SHOW_RATINGS", chbRatingsOnOff.Checked);
                SaveListPermission("C_PERM_ADDNEWARTICLE_ROLES", lstAddNewArticleRoles.Items);
                SaveListPermission("C_PERM_EDITARTICLES_ROLES", lstEditArticlesRoles.Items);
                SaveListPermission("C_PERM_APPROVEARTICLES_ROLES", lstApproveArticlesRoles.Items);
                SaveListPermission("C_PERM_DELETEARTICLES_ROLES", lstDeleteArticlesRoles.Items);
                SaveListPermission("C_PERM_COMMENTS_ROLES", lstCommentsRoles.Items);
                SaveListPermission("C_PERM_RATING_ROLES", lstRatingRoles.Items);
                SaveListPermission("C_PERM_PUBLISHARTICLES_ROLES", lstPublishArticlesRoles.Items);
                SaveListPermission("C_PERM_VIEW_ARTICLES_ROLES", lstViewArticlesRoles.Items);
                SaveListPermission("C_PERM_VIEW_SUBSCRIBER_ROLES", lstViewSubscriberRoles.Items);
                SaveListPermission("C_PERM_EDITING_COMMENTS_ROLES", lstEditingComments.Items);
            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Exceptions.Exceptions.LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Replaces an on/off permission with a single row that uses the fixed boolean role ID and
        /// sets IsAllowed to pValue. The portal is SelectedPortalID from the session when present,
        /// else mSelectedPortalID. For example, with "3" in the session and mSelectedPortalID 0,
        /// the row goes to portal 3.
        /// </summary>
        private void SaveBooleanPermission(string pPermissionName, Boolean pValue)
        {
            ZalneLix_CB_PermissionsController PController = new ZalneLix_CB_PermissionsController();
            int ClassificationID = Convert.ToInt32(mCategoryId);
            int pPortalID = mSelectedPortalID;
            if (Session["SelectedPortalID"] != null)
            {
                pPortalID = Convert.ToInt32(Session["SelectedPortalID"]);
            }

            // The definition ID is resolved from the name before the delete, which is itself keyed
            // by name, classification and portal.
            int PermDefId = DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsGet_ByName(pPermissionName);

            PController.Delete_ByPermissionName(pPermissionName, ClassificationID, pPortalID);

            ZalneLix_CB_PermissionsInfo PermInfo = new ZalneLix_CB_PermissionsInfo();
            PermInfo.PermDefId = PermDefId;
            PermInfo.PortalID = pPortalID;
            PermInfo.RoleId = ConstsPermissions.C_PERMISSIONS_BOOLEAN_ROLEID;
            PermInfo.ClassificationID = ClassificationID;
            PermInfo.IsAllowed = pValue;
            PController.Add(PermInfo);
        }

        /// <summary>
        /// Adds one row per selected item, taking the role ID from the item's value. Unselected
        /// items add nothing, so an empty selection leaves no rows for this permission. The rows
        /// here do not set IsAllowed.
        /// </summary>
        private void SaveListPermission(string pPermissionName, ListItemCollection pList)
        {
            ZalneLix_CB_PermissionsController PController = new ZalneLix_CB_PermissionsController();
            int ClassificationID = Convert.ToInt32(mCategoryId);
            int pPortalID = mSelectedPortalID;
            if (Session["SelectedPortalID"] != null)
            {
                pPortalID = Convert.ToInt32(Session["SelectedPortalID"]);
            }

            int PermDefId = DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsGet_ByName(pPermissionName);

            PController.Delete_ByPermissionName(pPermissionName, ClassificationID, pPortalID);

            ZalneLix_CB_PermissionsInfo PermInfo;
            foreach (ListItem li in pList)
            {
                if (li.Selected)
                {
                    PermInfo = new ZalneLix_CB_PermissionsInfo();
                    PermInfo.PermDefId = PermDefId;
                    PermInfo.PortalID = pPortalID;
                    PermInfo.RoleId = Convert.ToInt32(li.Value);
                    PermInfo.ClassificationID = ClassificationID;
                    PController.Add(PermInfo);
                }
            }
        }
        
        /// <summary>
        /// Works like SaveListPermission but takes role IDs as a semicolon-separated string from a
        /// callback. For example, "12;;7;" splits into "12", "", "7" and "", which adds rows for 12
        /// and 7. A non-numeric piece makes Convert.ToInt32 throw after the delete has already run.
        /// </summary>
        private void SaveListPermissionEx(string pPermissionName, string pList)
        {
            ZalneLix_CB_PermissionsController PController = new ZalneLix_CB_PermissionsController();
            int ClassificationID = Convert.ToInt32(mCategoryId);
            int pPortalID = mSelectedPortalID;
            if (Session["SelectedPortalID"] != null)
            {
                pPortalID = Convert.ToInt32(Session["SelectedPortalID"]);
            }

            int PermDefId = DataProvider.Instance().ZalneLix_CB_Permissions_DefinitionsGet_ByName(pPermissionName);

            PController.Delete_ByPermissionName(pPermissionName, ClassificationID, pPortalID);

            string[] arrRoleIds = pList.Split(";".ToCharArray());
            ZalneLix_CB_PermissionsInfo PermInfo;
            foreach (string RoleId in arrRoleIds)
            {
                if (RoleId != String.Empty)
                {
                    PermInfo = new ZalneLix_CB_PermissionsInfo();
                    PermInfo.PermDefId = PermDefId;
                    PermInfo.PortalID = pPortalID;
                    PermInfo.RoleId = Convert.ToInt32(RoleId);
                    PermInfo.ClassificationID = ClassificationID;
                    PController.Add(PermInfo);
                }
            }
   }

        /// <summary>
        /// Reads the stored values for mCategoryId and mSelectedPortalID. This must run after
        /// FillListBoxes, because it can only select items that are already in the boxes.
        /// </summary>
        private void LoadAllPermissions()
        {
            // The value is reset to false before each read, because LoadBooleanPermission leaves
            // it untouched when nothing is stored.
            Boolean value = false;
            LoadBooleanPermission("C_PERM_SHOW_COMMENTS", ref value);
            chbShowComments.Checked = value;
            value = false;
            LoadBooleanPermission("C_PERM_SHOW_RATINGS", ref value);
            chbRatingsOnOff.Checked =value;
            value = false;

            LoadListPermission("C_PERM_COMMENTS_ROLES", ref lstCommentsRoles);
            LoadListPermission("C_PERM_RATING_ROLES", ref lstRatingRoles);
            LoadListPermission("C_PERM_ADDNEWARTICLE_ROLES", ref lstAddNewArticleRoles);
            LoadListPermission("C_PERM_EDITARTICLES_ROLES", ref lstEditArticlesRoles);
            LoadListPermission("C_PERM_APPROVEARTICLES_ROLES", ref lstApproveArticlesRoles);
            LoadListPermission("C_PERM_DELETEARTICLES_ROLES", ref lstDeleteArticlesRoles);
            LoadListPermission("C_PERM_VIEW_ARTICLES_ROLES", ref lstViewArticlesRoles);
            LoadListPermission("C_PERM_VIEW_SUBSCRIBER_ROLES", ref lstViewSubscriberRoles);
            LoadListPermission("C_PERM_PUBLISHARTICLES_ROLES", ref lstPublishArticlesRoles);
            LoadListPermission("C_PERM_EDITING_COMMENTS_ROLES", ref lstEditingComments);
        }

        /// <summary>
        /// Marks each stored role ID as selected. Existing selections are never cleared, and stored
        /// roles not present in the box are ignored. The portal comes from mSelectedPortalID only,
        /// not from the session.
        /// </summary>
        private void LoadListPermission(string pPermissionName, ref ListBox pList)
        {
            ZalneLix_CB_PermissionsController PController = new ZalneLix_CB_PermissionsController();
            int ClassificationID = Convert.ToInt32(mCategoryId);
            int pPortalID = mSelectedPortalID;

            System.Collections.ArrayList Perms = PController.GetItemsByPermissionName(pPermissionName, ClassificationID, pPortalID);
            if (Perms != null)
            {
                foreach (ZalneLix_CB_PermissionsInfo Perm in Perms)
                {
                    ListItem tem = pList.Items.FindByValue(Convert.ToString(Perm.RoleId));
                    if (tem != null)
                    {
                        tem.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// When several rows exist, the last one in the returned list decides. With no rows, pValue
        /// keeps whatever the caller passed in.
        /// </summary>
        private void LoadBooleanPermission(string pPermissionName, ref Boolean pValue)
        {
            ZalneLix_CB_PermissionsController PController = new ZalneLix_CB_PermissionsController();
            int ClassificationID = Convert.ToInt32(mCategoryId);
            int pPortalID = mSelectedPortalID;
            
            System.Collections.ArrayList Perms = PController.GetItemsByPermissionName(pPermissionName, ClassificationID, pPortalID);
            if (Perms != null)
            {
                foreach (ZalneLix_CB_PermissionsInfo Perm in Perms)
                {
                    pValue = Perm.IsAllowed;
                }
            }
        }

        /// <summary>
        /// The parameter is a list of '|'-separated segments, each a control name followed by its
        /// value, e.g. "lstEditArticlesRoles12;7;|chbShowCommentstrue". Every non-empty segment is
        /// offered to all twelve mappings, and only mappings whose control name occurs in the
        /// segment save anything. A localized save message is then rendered into the callback
        /// output. On error the exception message is rendered instead, then logged and rethrown.
        /// </summary>
        private void UpdateCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            try
            {
                String[] arrCallback = e.Parameter.Split("|".ToCharArray());
                foreach (String CallbackParamValue in arrCallback)
                {
                    if (CallbackParamValue != String.Empty)
                    {
                        ParseCallbackAndSaveSelected("C_PERM_ADDNEWARTICLE_ROLES", "lstAddNewArticleRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_EDITARTICLES_ROLES", "lstEditArticlesRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_APPROVEARTICLES_ROLES", "lstApproveArticlesRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_DELETEARTICLES_ROLES", "lstDeleteArticlesRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_COMMENTS_ROLES", "lstCommentsRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_RATING_ROLES", "lstRatingRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_PUBLISHARTICLES_ROLES", "lstPublishArticlesRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_VIEW_ARTICLES_ROLES", "lstViewArticlesRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_VIEW_SUBSCRIBER_ROLES", "lstViewSubscriberRoles", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_EDITING_COMMENTS_ROLES", "lstEditingComments", CallbackParamValue);
                        
                        ParseCallbackAndSaveSelected("C_PERM_SHOW_COMMENTS", "chbShowComments", CallbackParamValue);
                        ParseCallbackAndSaveSelected("C_PERM_SHOW_RATINGS", "chbRatingsOnOff", CallbackParamValue);
                    }
                }

                Label Label1 = new Label();
                Label1.Text = DotNetNuke.Services.Localization.Localization.GetString("SaveMessage.Text", this.LocalResourceFile);
                Label1.CssClass = "NormalRed";
                pcSaveMessage.Controls.Add(Label1);
                pcSaveMessage.RenderControl(e.Output);
            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Exceptions.Exceptions.LogException(ex);
                Label Label1 = new Label();
                Label1.Text = ex.Message;
                Label1.CssClass = "NormalRed";
                pcSaveMessage.Controls.Add(Label1);
                pcSaveMessage.RenderControl(e.Output);

                throw ex;
            }
        }

        /// <summary>
        /// Acts only when the segment contains listName. For segments with a check box name, the
        /// rest of the segment with ';' removed is parsed as a Boolean. Any other segment has its
        /// remainder treated as a role ID list.
        /// </summary>
        private void ParseCallbackAndSaveSelected(string PermissionName, string listName, string CallbackParamValue)
        {
            if (CallbackParamValue.IndexOf(listName) != -1)
            {
                if ((CallbackParamValue.IndexOf("chbShowComments") != -1) || (CallbackParamValue.IndexOf("chbRatingsOnOff")!=-1))
                {
                    Boolean pValue = false;
                    try
                    {
                        // For example, "chbRatingsOnOffTrue;" becomes "True", which gives true. A
                        // bare "chbRatingsOnOff" leaves "", so Convert.ToBoolean throws, the catch
                        // swallows it, and the value stays false.
                        pValue = Convert.ToBoolean(CallbackParamValue.Replace(listName, String.Empty).Replace(";", String.Empty));
                    }
                    catch { }
                    // The switch that gets saved is chosen by the check box name found in the
                    // segment, not by PermissionName.
                    if (CallbackParamValue.IndexOf("chbShowComments") != -1)
                    {
                        SaveBooleanPermission("C_PERM_SHOW_COMMENTS", pValue);
                    }
                    if (CallbackParamValue.IndexOf("chbRatingsOnOff") != -1)
                    {
                        SaveBooleanPermission("C_PERM_SHOW_RATINGS", pValue);
                    }
                }
                else
                {
                    // For example, "lstRatingRoles3;-1;" leaves "3;-1;", which is saved as roles 3
                    // and -1.
                    string RoleIdsList = CallbackParamValue.Replace(listName, String.Empty);
                    SaveListPermissionEx(PermissionName, RoleIdsList);
                }
            }
        }
    }
}
