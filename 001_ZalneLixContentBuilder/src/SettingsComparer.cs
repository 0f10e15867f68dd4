/*
 * SettingsObject pairs a string key with a string value, and SettingsComparer orders such pairs
 * for IComparer-based sorts by their values read as integers, with empty values placed last.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZalneLix.ContentBuilder
{
    public class SettingsObject
    {
        public string Key;
        public string Val;

        public SettingsObject(string key, string val)
        {
            Key = key;
            Val = val;
        }
    }

    public class SettingsComparer : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            // Two empty values are equal, and any non-empty value ranks before an empty one.
            // Non-numeric text reaches int.Parse and throws FormatException.
            if (((SettingsObject)x).Val == "" && ((SettingsObject)y).Val == "") return 0;
            if (((SettingsObject)x).Val == "") return 1;
            if (((SettingsObject)y).Val == "") return -1;
            int x_num = int.Parse(((SettingsObject)x).Val);
            int y_num = int.Parse(((SettingsObject)y).Val);
            if (x_num > y_num) return 1;
            if (x_num < y_num) return -1;
            return 0;
        }
    }
}
