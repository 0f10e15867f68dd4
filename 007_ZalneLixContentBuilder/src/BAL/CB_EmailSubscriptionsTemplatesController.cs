/*
 * Wraps the data provider's template procedures as add, update, get, delete and list operations
 * for e-mail templates. Write methods pass the template's fields straight through; read methods
 * open a reader, map it with CBO, and close and dispose it in a finally block so it is released
 * even if mapping throws. Add sends no TemplateID and gets the new ID back as its return value,
 * while Update identifies the row by TemplateID.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using DotNetNuke.Common.Utilities;
using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder.BAL {
	#region CB_EmailSubscriptionsTemplatesController class
	/// <summary>
	///  Cross Cutting business logic SYSTEM 
	/// </summary>

    public class CB_EmailSubscriptionsTemplatesController 
	{
		/// <summary>
		/// Returns the new template ID that the data layer hands back.
		/// </summary>
		public int Add(CB_EmailSubscriptionsTemplatesInfo templatesInfo)
		{
            return DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesAdd(templatesInfo.TemplateName, templatesInfo.Subject, templatesInfo.BodyText, templatesInfo.BodyHtml);
            
		}

        public void Update(CB_EmailSubscriptionsTemplatesInfo templatesInfo)
		{
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesUpdate(templatesInfo.TemplateID, templatesInfo.TemplateName, templatesInfo.Subject, templatesInfo.BodyText, templatesInfo.BodyHtml);

		}

        /// <summary>
        /// A null result means no template row; the scheduler's GetTemplateInfo checks for it and
        /// falls back to built-in subject and body text.
        /// </summary>
        public CB_EmailSubscriptionsTemplatesInfo GetItem(int templateID)
		{
            CB_EmailSubscriptionsTemplatesInfo zalneLix_CB_EmailSubscriptionsTemplates = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesGet(templateID);
                zalneLix_CB_EmailSubscriptionsTemplates = (CB_EmailSubscriptionsTemplatesInfo)CBO.FillObject(dr, typeof(CB_EmailSubscriptionsTemplatesInfo));
            }

            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }
            }

            return zalneLix_CB_EmailSubscriptionsTemplates;
	
		}

        public void Delete(int TemplateID)
		{
            DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesDelete(TemplateID);
		}

        /// <summary>
        /// Builds one CB_EmailSubscriptionsTemplatesInfo per reader row, in the order the provider
        /// returns them.
        /// </summary>
        public ArrayList GetAll()
		{
            ArrayList templates = null;
            IDataReader dr = null;

            try
            {
                dr = DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesGetAll();
                templates = CBO.FillCollection(dr, typeof(CB_EmailSubscriptionsTemplatesInfo));
            }

            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }
            }
            return templates;
        }
    }

	#endregion
}
