// Stand-in for DotNetNuke.Common.Lists (the DNN host): the host's lists (countries, regions)
// live in its database; the stand-in holds none, so every list is empty.
using System.Collections.Generic;

namespace DotNetNuke.Common.Lists
{
    public class ListEntryInfo
    {
        public string Value { get; set; }
        public string Text { get; set; }
    }

    public class ListController
    {
        public IEnumerable<ListEntryInfo> GetListEntryInfoItems(string listName)
        {
            return GetListEntryInfoItems(listName, "");
        }

        public IEnumerable<ListEntryInfo> GetListEntryInfoItems(string listName, string parentKey)
        {
            return new List<ListEntryInfo>();
        }
    }
}
