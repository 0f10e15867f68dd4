// Stand-in for the parts of the ComponentArt Web.UI Grid (GridLevel, GridColumn, GridItem, the
// server and client templates and the Grid*EventArgs), which are outside code that can't be had.
// They hold what the code and markup set; the Grid (Grid.cs) binds, keeps and renders them.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>A level of the grid; the stand-in shows the first level only.</summary>
	[ParseChildren(true)]
	public class GridLevel
	{
		private readonly GridColumnCollection _columns = new GridColumnCollection();

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridColumnCollection Columns { get { return _columns; } }
	}

	public class GridLevelCollection : Collection<GridLevel> { }

	/// <summary>A column: the data field it shows, or the server template its cells are made from.</summary>
	public class GridColumn
	{
		public GridColumn()
		{
			DataField = string.Empty;
			DataCellServerTemplateId = string.Empty;
			EditCellServerTemplateId = string.Empty;
			Visible = true;
		}

		public string DataField { get; set; }

		public string HeadingText { get; set; }

		public bool Visible { get; set; }

		public string DataCellServerTemplateId { get; set; }

		public string EditCellServerTemplateId { get; set; }

		public InheritBool AllowGrouping { get; set; }

		/// <summary>Cells show their value as markup unless this is False, when it is HTML-encoded.</summary>
		public InheritBool AllowHtmlContent { get; set; }

		public bool IsSearchable { get; set; }

		internal object SaveState()
		{
			return new object[] { DataField, HeadingText, Visible, DataCellServerTemplateId, EditCellServerTemplateId, (int)AllowGrouping, (int)AllowHtmlContent, IsSearchable };
		}

		internal static GridColumn LoadState(object state)
		{
			object[] s = (object[])state;
			return new GridColumn
			{
				DataField = (string)s[0],
				HeadingText = (string)s[1],
				Visible = (bool)s[2],
				DataCellServerTemplateId = (string)s[3],
				EditCellServerTemplateId = (string)s[4],
				AllowGrouping = (InheritBool)(int)s[5],
				AllowHtmlContent = (InheritBool)(int)s[6],
				IsSearchable = (bool)s[7],
			};
		}
	}

	public class GridColumnCollection : Collection<GridColumn> { }

	/// <summary>One bound row: its values by field name (any case).</summary>
	public class GridItem
	{
		private readonly string[] _fields;
		private readonly object[] _values;

		internal GridItem(string[] fields, object[] values)
		{
			_fields = fields;
			_values = values;
		}

		internal object[] Values { get { return _values; } }

		/// <summary>The row's value of the field, or null when the row has no such field.</summary>
		public object this[string field]
		{
			get
			{
				int index = IndexOf(field);
				return index >= 0 ? _values[index] : null;
			}
			set
			{
				int index = IndexOf(field);
				if (index >= 0)
					_values[index] = value;
			}
		}

		private int IndexOf(string field)
		{
			return Array.FindIndex(_fields, f => string.Equals(f, field, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>A server template of the grid, named by the columns' DataCellServerTemplateId.</summary>
	[ParseChildren(true)]
	public class GridServerTemplate
	{
		public string ID { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(GridServerTemplateContainer))]
		public ITemplate Template { get; set; }
	}

	public class GridServerTemplateCollection : Collection<GridServerTemplate>
	{
		internal GridServerTemplate Find(string id)
		{
			return string.IsNullOrEmpty(id) ? null : this.FirstOrDefault(t => t.ID == id);
		}
	}

	/// <summary>What a server template is instantiated in for one cell; DataItem is the cell's row.</summary>
	public class GridServerTemplateContainer : Control, INamingContainer, IDataItemContainer
	{
		internal GridServerTemplateContainer(GridItem item, int index)
		{
			DataItem = item;
			DataItemIndex = index;
		}

		public GridItem DataItem { get; private set; }

		object IDataItemContainer.DataItem { get { return DataItem; } }

		public int DataItemIndex { get; private set; }

		public int DisplayIndex { get { return DataItemIndex; } }
	}

	/// <summary>A client-side template; kept as set, since no client script library is rebuilt.</summary>
	public class ClientTemplate
	{
		public string ID { get; set; }

		public string Text { get; set; }
	}

	public class ClientTemplateCollection : Collection<ClientTemplate> { }

	public class GridItemEventArgs : EventArgs
	{
		public GridItemEventArgs(GridItem item) { Item = item; }

		public GridItem Item { get; private set; }
	}

	/// <summary>Raised as each row is bound; changes to Item's values are what the grid shows.</summary>
	public class GridItemDataBoundEventArgs : GridItemEventArgs
	{
		public GridItemDataBoundEventArgs(GridItem item) : base(item) { }
	}

	/// <summary>A command (such as a LinkButton's) raised by a control in a cell's server template.</summary>
	public class GridItemCommandEventArgs : GridItemEventArgs
	{
		public GridItemCommandEventArgs(GridItem item, Control control) : base(item) { Control = control; }

		public Control Control { get; private set; }
	}

	/// <summary>Raised when a cell's server template has been instantiated and bound into Content.</summary>
	public class GridItemContentCreatedEventArgs : GridItemEventArgs
	{
		public GridItemContentCreatedEventArgs(GridItem item, GridColumn column, Control content) : base(item)
		{
			Column = column;
			Content = content;
		}

		public GridColumn Column { get; private set; }

		public Control Content { get; private set; }
	}

	public class GridPageIndexChangedEventArgs : EventArgs
	{
		public GridPageIndexChangedEventArgs(int newIndex) { NewIndex = newIndex; }

		public int NewIndex { get; private set; }
	}

	/// <summary>SortExpression is a field and direction, such as "Title ASC".</summary>
	public class GridSortCommandEventArgs : EventArgs
	{
		public GridSortCommandEventArgs(string sortExpression) { SortExpression = sortExpression; }

		public string SortExpression { get; private set; }
	}

	public class GridFilterCommandEventArgs : EventArgs
	{
		public GridFilterCommandEventArgs(string filterExpression) { FilterExpression = filterExpression; }

		public string FilterExpression { get; private set; }
	}
}
