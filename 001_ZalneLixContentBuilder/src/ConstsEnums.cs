/*
 * Declares two enums: content kinds with fixed numeric values, and the modes a list-or-edit screen
 * can be in.
 */
using System.Collections.Generic;
using System.Security;
namespace ZalneLix.ContentBuilder
{
    public enum ContentType
    {
        Article = 0,
        Video = 1,
        ImageGallery = 2,
        Link = 3,
        FileDocument = 4
    }
    public enum ListEditMode
    {
        List,
        Edit,
        New,
        UpdateData,
        InsertData,
        DeleteData
    }
}
