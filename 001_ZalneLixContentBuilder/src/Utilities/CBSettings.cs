/*
 * Reads and writes named Content Builder settings stored as string rows, opening a new
 * CBSettingsContext on the current connection string for each call. When no row matches, reads
 * fall back to the defaults dictionary in Consts. The photo profile lookup parses one such setting
 * as per-portal pairs.
 */
using System;
using System.Linq;
using ZalneLix.ContentBuilder.LINQ;

namespace ZalneLix.ContentBuilder.Utilities
{
    public static class CBSettings
    {
        /// <summary>
        /// Returns given Content Builder Setting Bool Value
        /// </summary>
        /// <param name="pSettingName">Name of setting defined inside Conste.cs</param>
        /// <returns>Returns setting value</returns>
        public static bool GetSettingValueBool(string pSettingName)
        {
            bool retValue = false;

            using (CBSettingsContext db = new CBSettingsContext(CBLINQUtilsAdmin.ReturnCurrentConnectionString()))
            {
                ZalneLix_CB_Setting tmpSt;
                // AsEnumerable pulls all settings rows and filters them in memory; SingleOrDefault
                // throws if more than one row has this name.
                tmpSt = db.ZalneLix_CB_Settings.AsEnumerable().SingleOrDefault(st => st.SettingName == pSettingName);

                if (tmpSt != null)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any case and throws
                    // FormatException on other text, including a default value.
                    retValue = Convert.ToBoolean(tmpSt.SettingValue);
                }
                else
                {
                    //Retrieveing default values if any
                    if (Consts._c_Sett_Default_Values.ContainsKey(pSettingName))
                        return Convert.ToBoolean(Consts._c_Sett_Default_Values[pSettingName]);
                }
            }

            // False when neither a row nor a default exists.
            return retValue;
        }

        public static string GetSettingValue(string pSettingName)
        {
            string retValue = "";

            using (CBSettingsContext db = new CBSettingsContext(CBLINQUtilsAdmin.ReturnCurrentConnectionString()))
            {
                ZalneLix_CB_Setting tmpSt;

                // Unlike the Boolean reader, this filter is part of the database query itself.
                tmpSt = db.ZalneLix_CB_Settings.SingleOrDefault(st => st.SettingName == pSettingName);

                if (tmpSt != null)
                    retValue = tmpSt.SettingValue;
                else
                {
                    //Retrieveing default values if any
                    if (Consts._c_Sett_Default_Values.ContainsKey(pSettingName))
                        return Consts._c_Sett_Default_Values[pSettingName];
                }

            }

            // Empty string when neither a row nor a default exists.
            return retValue;
        }

        /// <summary>
        /// Updates the matching row or inserts a new one, then saves both cases with a single
        /// SubmitChanges. The returned string is always empty.
        /// </summary>
        public static string SetSettingValue(string pSettingName, string pSettingValue)
        {
            string retValue = "";

            using (CBSettingsContext db = new CBSettingsContext(CBLINQUtilsAdmin.ReturnCurrentConnectionString()))
            {
                ZalneLix_CB_Setting tmpSt;

                tmpSt = db.ZalneLix_CB_Settings.SingleOrDefault(st => st.SettingName == pSettingName);

                if (tmpSt != null)
                {
                    tmpSt.SettingValue = pSettingValue;

                }
                else
                {
                    tmpSt = new ZalneLix_CB_Setting() { SettingName = pSettingName, SettingValue = pSettingValue };
                    db.ZalneLix_CB_Settings.InsertOnSubmit(tmpSt);
                }

                db.SubmitChanges();
            }



            return retValue;
        }

        /// <summary>
        /// Retores Foto Profile as setted for a particular portal. If none, returns -1
        /// </summary>
        /// <param name="portalId">-1 is all portals, otherwise portal id</param>
        public static int GetPhotoProfileIdByPortal(int portalId)
        {
            //-1;0=1;1=2
            //All portals have photo;but default to id 1
            string mySetting = GetSettingValue(Consts._c_Settings_CommentsPhotoPropertyId);
            // A whole setting of "-1" returns -1 for every portal.
            if (mySetting == "-1")
                return -1;

            // Otherwise the setting is a list of portalId=profileId pairs split on ';'. For
            // example, "0=4;2=7" with portalId 2 matches "2=" and returns 7, while portalId 3
            // matches nothing and falls through to -1, as an empty setting does.
            string[] tmpFileds = mySetting.Split(Convert.ToChar(";"));
            mySetting = "";
            for (int n = 0; n < tmpFileds.Length; n++)
            {
                if (tmpFileds[n].StartsWith(portalId + "="))
                {
                    string[] tmpFields1 = tmpFileds[n].Split(Convert.ToChar("="));
                    // The part after '=' must be an integer, or Convert.ToInt32 throws
                    // FormatException.
                    return Convert.ToInt32(tmpFields1[1]);
                }

                mySetting = mySetting + tmpFileds[n] + ";";

            }

            return -1;
        }
    }
}
