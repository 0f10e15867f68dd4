// Stand-in for DotNetNuke.Services.Search (the DNN host): the items a module hands to the
// host's search indexer.
using System;
using System.Collections;

namespace DotNetNuke.Services.Search
{
    public class SearchItemInfo
    {
        public SearchItemInfo(string Title, string Description, int Author, DateTime PubDate, int ModuleID, string SearchKey, string Content, string GUID, int ImageFileId)
        {
            this.Title = Title;
            this.Description = Description;
            this.Author = Author;
            this.PubDate = PubDate;
            this.ModuleId = ModuleID;
            this.SearchKey = SearchKey;
            this.Content = Content;
            this.GUID = GUID;
            this.ImageFileId = ImageFileId;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public int Author { get; set; }
        public DateTime PubDate { get; set; }
        public int ModuleId { get; set; }
        public string SearchKey { get; set; }
        public string Content { get; set; }
        public string GUID { get; set; }
        public int ImageFileId { get; set; }
    }

    public class SearchItemInfoCollection : CollectionBase
    {
        public SearchItemInfo this[int index] { get { return (SearchItemInfo)List[index]; } }

        public int Add(SearchItemInfo value) { return List.Add(value); }
    }
}
