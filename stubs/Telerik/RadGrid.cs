// Stand-in for Telerik.Web.UI.RadGrid (Telerik's grid, under DNN's DnnGrid): a plain table with
// one row per data item, each row built from the ItemTemplate; a button in a row raises
// ItemCommand, and each bound row raises ItemDataBound.
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridItemType { Item, AlternatingItem, EditItem }

    public class GridItem : TableRow, IDataItemContainer
    {
        public GridItemType ItemType { get; set; }
        public object DataItem { get; set; }
        public int DataItemIndex { get; set; }
        public int DisplayIndex { get { return DataItemIndex; } }
    }

    public class GridDataItem : GridItem
    {
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item) { Item = item; }
        public GridItem Item { get; private set; }
    }

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(GridItem item, CommandEventArgs command) : base(command) { Item = item; }
        public GridItem Item { get; private set; }
    }

    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
    public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);

    public class RadGrid : CompositeDataBoundControl
    {
        public event GridItemEventHandler ItemDataBound;
        public event GridCommandEventHandler ItemCommand;

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem))]
        public ITemplate ItemTemplate { get; set; }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        /// <summary>
        /// Only data rows are built here. Telerik's RadGrid also creates header, footer and pager
        /// items around them.
        /// </summary>
        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            int count = 0;
            foreach (object dataItem in dataSource)
            {
                var item = new GridDataItem { DataItemIndex = count, ItemType = count % 2 == 0 ? GridItemType.Item : GridItemType.AlternatingItem };
                var cell = new TableCell();
                item.Cells.Add(cell);
                if (ItemTemplate != null)
                    ItemTemplate.InstantiateIn(cell);
                Controls.Add(item);
                if (dataBinding)
                {
                    item.DataItem = dataItem;
                    item.DataBind();
                    if (ItemDataBound != null)
                        ItemDataBound(this, new GridItemEventArgs(item));
                }
                count++;
            }
            return count;
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            var command = args as CommandEventArgs;
            if (command == null || ItemCommand == null)
                return false;
            Control row = source as Control;
            while (row != null && !(row is GridItem))
                row = row.Parent;
            ItemCommand(this, new GridCommandEventArgs((GridItem)row, command));
            return true;
        }
    }
}
