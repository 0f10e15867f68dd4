/*
 * Carries a tab's id, name, column list and guid as mutable properties over private fields.
 * Columns returns the backing list itself, so callers can add to it or replace it.
 */
#region Using Statements

using System;
using System.Collections;

#endregion

namespace ZalneLix.ContentBuilder
{
    public class ArticleTemplateXMLTab
    {
        private int mID;
        private string mName;
        private ArrayList mColumns;
        private string mGuid;

        /// <summary>
        /// Starts with ID 0, an empty name and an empty column list so Columns can be filled at
        /// once. Guid stays null until it is set.
        /// </summary>
        public ArticleTemplateXMLTab()
        {
            mID = 0;
            mName = string.Empty;
            mColumns = new ArrayList();
        }

        public int ID
        {
            get { return mID; }
            set { mID = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public ArrayList Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        public string Guid
        {
            get { return mGuid; }
            set { mGuid = value; }
        }
    }
}
