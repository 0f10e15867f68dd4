/*
 * Turns the TOP_LIST_DESCRIPTION module setting into display flags, with every flag left true when
 * the setting is missing or blank.
 */
using System;
using System.Collections;

namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// Utility class to retrieve the module settings.
    /// </summary>
    public abstract class Settings
    {        
        public static void TopListDescriptionLoad(Hashtable settings, out bool showDate, out bool showAuthor, out bool showMagazine, out bool showDescription)
        {
            showDate = true;
            showAuthor = true;
            showMagazine = true;
            showDescription = true;

            object topListDescriptionObject = settings["TOP_LIST_DESCRIPTION"];
            if (topListDescriptionObject != null && topListDescriptionObject.ToString().Trim() != string.Empty)
            {
                // Items are read by position after splitting on ';': 0 is date, 1 is author, 2 is
                // description, as in "True;False;true". `bool.Parse` ignores case but throws on
                // other text, and fewer than three items throws.
                string[] topListDescriptionItems = topListDescriptionObject.ToString().Trim().Split(";".ToCharArray());

                showDate = bool.Parse(topListDescriptionItems[0]);
                showAuthor = bool.Parse(topListDescriptionItems[1]);
                showDescription = bool.Parse(topListDescriptionItems[2]);
            }
        }
    }
}
