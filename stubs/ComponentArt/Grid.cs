// Stand-in for the ComponentArt Web.UI Grid, which is outside code that can't be had. DataBind
// reads the DataSource (DataSet, DataTable, DataView or a list of objects), sorts it by Sort and
// keeps the current page's rows, with its columns, in view state. It renders an HTML table of the
// first level's visible columns (cells from server templates where a column names one), heading
// links that sort, page links and, with AutoPostBackOnSelect, rows that select. These post back
// and raise SortCommand, PageIndexChanged, SelectCommand and then NeedDataSource/NeedRebind;
// commands from template controls raise ItemCommand. Client templates are kept as set but not
// run: no client script library is rebuilt. With RunningMode WebService the grid gets its rows as it
// renders from the WebServiceSelectMethod of its WebService (WebServiceCall): one page, asked for by
// WebServiceCustomParameter, page, page size and sort, its rows read as the JSON the client received.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class Grid : WebControl, INamingContainer, IPostBackEventHandler
	{
		public delegate void NeedDataSourceEventHandler(object sender, EventArgs e);

		public delegate void NeedRebindEventHandler(object sender, EventArgs e);

		public delegate void PageIndexChangedEventHandler(object sender, GridPageIndexChangedEventArgs e);

		public delegate void SortCommandEventHandler(object sender, GridSortCommandEventArgs e);

		public delegate void FilterCommandEventHandler(object sender, GridFilterCommandEventArgs e);

		public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);

		public delegate void ItemCommandEventHandler(object sender, GridItemCommandEventArgs e);

		public delegate void ItemContentCreatedEventHandler(object sender, GridItemContentCreatedEventArgs e);

		public delegate void ItemDataBoundEventHandler(object sender, GridItemDataBoundEventArgs e);

		private readonly GridLevelCollection _levels = new GridLevelCollection();
		private readonly GridServerTemplateCollection _serverTemplates = new GridServerTemplateCollection();
		private readonly ClientTemplateCollection _clientTemplates = new ClientTemplateCollection();
		private string[] _fields = new string[0];
		private List<GridItem> _items = new List<GridItem>();
		// The template cells made at binding: row, column index and template ID, and their containers.
		private List<object[]> _cells = new List<object[]>();
		private readonly Dictionary<string, Control> _cellContainers = new Dictionary<string, Control>();
		private int? _serviceRecordCount;
		private Exception _serviceError;

		public event NeedDataSourceEventHandler NeedDataSource;

		public event NeedRebindEventHandler NeedRebind;

		public event PageIndexChangedEventHandler PageIndexChanged;

		public event SortCommandEventHandler SortCommand;

		public event FilterCommandEventHandler FilterCommand;

		public event GridItemEventHandler SelectCommand;

		public event ItemCommandEventHandler ItemCommand;

		public event ItemContentCreatedEventHandler ItemContentCreated;

		public event ItemDataBoundEventHandler ItemDataBound;

		public string AppKey { get; set; }

		public string ImagesBaseUrl { get; set; }

		public string PagerImagesFolderUrl { get; set; }

		public string TreeLineImagesFolderUrl { get; set; }

		public string GroupingNotificationText { get; set; }

		/// <summary>
		/// RunningMode changes behaviour only in WebService mode. Any other mode renders and posts
		/// back the same way here, whereas the ComponentArt grid has modes that page and sort in
		/// the browser or by callback.
		/// </summary>
		public GridRunningMode RunningMode { get; set; }

		/// <summary>Full class name of the web service (registered with the ScriptManager) the rows come from.</summary>
		public string WebService { get; set; }

		/// <summary>The web method that answers a GridWebServiceSelectRequest with one page of rows.</summary>
		public string WebServiceSelectMethod { get; set; }

		public string WebServiceCustomParameter { get; set; }

		public bool Debug { get; set; }

		public bool AllowEditing { get; set; }

		/// <summary>When true, clicking a row posts back and raises SelectCommand.</summary>
		public bool AutoPostBackOnSelect
		{
			get { return ViewState["AutoPostBackOnSelect"] != null && (bool)ViewState["AutoPostBackOnSelect"]; }
			set { ViewState["AutoPostBackOnSelect"] = value; }
		}

		public int PageSize
		{
			get { return ViewState["PageSize"] != null ? (int)ViewState["PageSize"] : 20; }
			set { ViewState["PageSize"] = value; }
		}

		public int CurrentPageIndex
		{
			get { return ViewState["CurrentPageIndex"] != null ? (int)ViewState["CurrentPageIndex"] : 0; }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		/// <summary>The sort: a field, optionally followed by ASC or DESC.</summary>
		public string Sort
		{
			get { return (string)ViewState["Sort"] ?? string.Empty; }
			set { ViewState["Sort"] = value; }
		}

		private int RecordCount
		{
			get { return ViewState["RecordCount"] != null ? (int)ViewState["RecordCount"] : 0; }
			set { ViewState["RecordCount"] = value; }
		}

		[Browsable(false)]
		public object DataSource { get; set; }

		/// <summary>True while the current request is a callback to this control.</summary>
		public bool IsCallback
		{
			get { return Page != null && Page.IsCallback && Page.Request.Params["__CALLBACKID"] == UniqueID; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridLevelCollection Levels { get { return _levels; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridServerTemplateCollection ServerTemplates { get { return _serverTemplates; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ClientTemplateCollection ClientTemplates { get { return _clientTemplates; } }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		#region Binding

		/// <summary>Binds the DataSource, asking for it through NeedDataSource when none is set.</summary>
		public override void DataBind()
		{
			if (DataSource == null && NeedDataSource != null)
				NeedDataSource(this, EventArgs.Empty);
			OnDataBinding(EventArgs.Empty);

			List<object[]> rows = ReadRows(DataSource, out _fields);
			SortRows(ref rows);
			RecordCount = _serviceRecordCount ?? rows.Count;
			IEnumerable<object[]> page = rows;
			if (PageSize > 0 && _serviceRecordCount == null)
			{
				int pageCount = Math.Max(1, (rows.Count + PageSize - 1) / PageSize);
				if (CurrentPageIndex >= pageCount || CurrentPageIndex < 0)
					CurrentPageIndex = CurrentPageIndex < 0 ? 0 : pageCount - 1;
				page = rows.Skip(CurrentPageIndex * PageSize).Take(PageSize);
			}
			_items = page.Select(values => new GridItem(_fields, values)).ToList();
			foreach (GridItem item in _items)
				if (ItemDataBound != null)
					ItemDataBound(this, new GridItemDataBoundEventArgs(item));

			_cells = new List<object[]>();
			GridLevel level = _levels.Count > 0 ? _levels[0] : null;
			for (int row = 0; level != null && row < _items.Count; row++)
				for (int column = 0; column < level.Columns.Count; column++)
					if (_serverTemplates.Find(level.Columns[column].DataCellServerTemplateId) != null)
						_cells.Add(new object[] { row, column, level.Columns[column].DataCellServerTemplateId });
			CreateCells(true);
		}

		private static List<object[]> ReadRows(object source, out string[] fields)
		{
			DataSet dataSet = source as DataSet;
			if (dataSet != null)
				source = dataSet.Tables.Count > 0 ? dataSet.Tables[0].DefaultView : null;
			IListSource listSource = source as IListSource;
			IEnumerable list = listSource != null ? listSource.GetList() : source as IEnumerable;

			List<object[]> rows = new List<object[]>();
			PropertyDescriptorCollection properties = list is ITypedList ? ((ITypedList)list).GetItemProperties(null) : null;
			if (list != null && !(list is string))
			{
				foreach (object item in list)
				{
					if (properties == null)
						properties = TypeDescriptor.GetProperties(item);
					object[] values = new object[properties.Count];
					for (int i = 0; i < values.Length; i++)
					{
						object value = properties[i].GetValue(item);
						values[i] = value == null || value is IConvertible ? value : value.ToString();
					}
					rows.Add(values);
				}
			}
			fields = properties != null ? properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray() : new string[0];
			return rows;
		}

		private void SortRows(ref List<object[]> rows)
		{
			string[] sort = Sort.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (sort.Length == 0)
				return;
			int field = Array.FindIndex(_fields, f => string.Equals(f, sort[0], StringComparison.OrdinalIgnoreCase));
			if (field < 0)
				return;
			bool descending = sort.Length > 1 && sort[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
			Comparison<object> compare = (a, b) =>
			{
				bool aNull = a == null || a is DBNull, bNull = b == null || b is DBNull;
				if (aNull || bNull)
					return aNull == bNull ? 0 : (aNull ? -1 : 1);
				if (a.GetType() == b.GetType() && a is IComparable)
					return ((IComparable)a).CompareTo(b);
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
			};
			rows = (descending
				? rows.OrderByDescending(r => r[field], Comparer<object>.Create(compare))
				: rows.OrderBy(r => r[field], Comparer<object>.Create(compare))).ToList();
		}

		/// <summary>Makes the template cells listed in _cells; when binding, binds each and raises ItemContentCreated.</summary>
		private void CreateCells(bool dataBind)
		{
			Controls.Clear();
			_cellContainers.Clear();
			GridLevel level = _levels.Count > 0 ? _levels[0] : null;
			foreach (object[] cell in _cells)
			{
				int row = (int)cell[0], column = (int)cell[1];
				GridServerTemplateContainer container = new GridServerTemplateContainer(_items[row], row) { ID = "r" + row + "c" + column };
				GridServerTemplate template = _serverTemplates.Find((string)cell[2]);
				if (template != null && template.Template != null)
					template.Template.InstantiateIn(container);
				Controls.Add(container);
				_cellContainers[row + "," + column] = container;
				if (dataBind)
				{
					container.DataBind();
					if (ItemContentCreated != null && level != null && column < level.Columns.Count)
						ItemContentCreated(this, new GridItemContentCreatedEventArgs(_items[row], level.Columns[column], container));
				}
			}
			ChildControlsCreated = true;
		}

		#endregion

		/// <summary>In WebService mode, binds the page of rows the web method returns; a failed call shows in the grid.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (RunningMode != GridRunningMode.WebService)
				return;
			string[] sort = Sort.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			GridWebServiceSelectRequest request = new GridWebServiceSelectRequest
			{
				CustomParameter = WebServiceCustomParameter ?? string.Empty,
				CurrentPageIndex = CurrentPageIndex,
				PageSize = PageSize,
				SortField = sort.Length > 0 ? sort[0] : string.Empty,
				SortOrder = sort.Length > 0 ? (sort.Length > 1 ? sort[1].ToUpperInvariant() : "ASC") : string.Empty,
			};
			GridWebServiceSelectResponse response;
			try
			{
				// The web method is called on the server while the page renders, and the rows it
				// returns are bound before the grid renders. The ComponentArt grid in WebService
				// mode calls the method from its browser script instead.
				response = (GridWebServiceSelectResponse)WebServiceCall.Invoke(this, WebService, WebServiceSelectMethod, request);
			}
			catch (Exception ex)
			{
				_serviceError = ex;
				return;
			}
			JavaScriptSerializer json = new JavaScriptSerializer();
			DataTable rows = new DataTable();
			foreach (Dictionary<string, object> item in (object[])json.DeserializeObject(json.Serialize(response.Items ?? new object[0])))
			{
				foreach (string field in item.Keys)
					if (!rows.Columns.Contains(field))
						rows.Columns.Add(field, typeof(object));
				rows.Rows.Add(rows.Columns.Cast<DataColumn>().Select(c => item.ContainsKey(c.ColumnName) ? item[c.ColumnName] : null).ToArray());
			}
			_serviceRecordCount = response.RecordCount;
			DataSource = rows;
			DataBind();
		}

		#region State and postback

		protected override object SaveViewState()
		{
			object[] levels = _levels.Select(l => (object)l.Columns.Select(c => c.SaveState()).ToArray()).ToArray();
			object[] items = _items.Select(i => (object)i.Values).ToArray();
			return new object[] { base.SaveViewState(), levels, _fields, items, _cells.ToArray() };
		}

		protected override void LoadViewState(object savedState)
		{
			object[] state = (object[])savedState;
			base.LoadViewState(state[0]);
			_levels.Clear();
			foreach (object[] columns in (object[])state[1])
			{
				GridLevel level = new GridLevel();
				foreach (object column in columns)
					level.Columns.Add(GridColumn.LoadState(column));
				_levels.Add(level);
			}
			_fields = (string[])state[2];
			_items = ((object[])state[3]).Select(values => new GridItem(_fields, (object[])values)).ToList();
			_cells = ((object[])state[4]).Cast<object[]>().ToList();
			CreateCells(false);
		}

		/// <summary>Turns a command from a control in a template cell into ItemCommand.</summary>
		protected override bool OnBubbleEvent(object source, EventArgs args)
		{
			if (!(args is CommandEventArgs))
				return false;
			Control control = source as Control;
			Control container = control;
			while (container != null && !(container is GridServerTemplateContainer))
				container = container.Parent;
			if (ItemCommand != null)
				ItemCommand(this, new GridItemCommandEventArgs(container != null ? ((GridServerTemplateContainer)container).DataItem : null, control));
			return true;
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			int colon = (eventArgument ?? string.Empty).IndexOf(':');
			if (colon < 0)
				return;
			string command = eventArgument.Substring(0, colon), argument = eventArgument.Substring(colon + 1);
			int index;
			switch (command)
			{
				case "page":
					if (!int.TryParse(argument, out index))
						return;
					if (PageIndexChanged != null)
						PageIndexChanged(this, new GridPageIndexChangedEventArgs(index));
					else
						CurrentPageIndex = index;
					Rebind();
					break;
				case "sort":
					string expression = argument + (Sort == argument || Sort == argument + " ASC" ? " DESC" : " ASC");
					if (SortCommand != null)
						SortCommand(this, new GridSortCommandEventArgs(expression));
					else
						Sort = expression;
					Rebind();
					break;
				case "filter":
					if (FilterCommand != null)
						FilterCommand(this, new GridFilterCommandEventArgs(argument));
					Rebind();
					break;
				case "select":
					if (int.TryParse(argument, out index) && index >= 0 && index < _items.Count && SelectCommand != null)
						SelectCommand(this, new GridItemEventArgs(_items[index]));
					break;
			}
		}

		/// <summary>After a page, sort or filter change: NeedRebind when handled, else a DataBind if there is data to bind.</summary>
		private void Rebind()
		{
			if (NeedRebind != null)
			{
				NeedRebind(this, EventArgs.Empty);
				return;
			}
			if (DataSource == null && NeedDataSource != null)
				NeedDataSource(this, EventArgs.Empty);
			if (DataSource != null)
				DataBind();
		}

		#endregion

		#region Rendering

		protected override void RenderContents(HtmlTextWriter writer)
		{
			List<KeyValuePair<int, GridColumn>> columns = new List<KeyValuePair<int, GridColumn>>();
			if (_levels.Count > 0 && _levels[0].Columns.Count > 0)
			{
				for (int i = 0; i < _levels[0].Columns.Count; i++)
					if (_levels[0].Columns[i].Visible)
						columns.Add(new KeyValuePair<int, GridColumn>(i, _levels[0].Columns[i]));
			}
			else
			{
				for (int i = 0; i < _fields.Length; i++)
					columns.Add(new KeyValuePair<int, GridColumn>(i, new GridColumn { DataField = _fields[i] }));
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.RenderBeginTag(HtmlTextWriterTag.Table);

			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (KeyValuePair<int, GridColumn> column in columns)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				string heading = column.Value.HeadingText ?? column.Value.DataField;
				if (!string.IsNullOrEmpty(column.Value.DataField))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
					writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, "sort:" + column.Value.DataField) + "; return false;");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(heading);
					writer.RenderEndTag();
				}
				else
				{
					writer.Write(heading);
				}
				writer.RenderEndTag();
			}
			writer.RenderEndTag();

			for (int row = 0; row < _items.Count; row++)
			{
				if (AutoPostBackOnSelect)
					writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, "select:" + row));
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				foreach (KeyValuePair<int, GridColumn> column in columns)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					Control container;
					if (_cellContainers.TryGetValue(row + "," + column.Key, out container))
					{
						container.RenderControl(writer);
					}
					else
					{
						object value = string.IsNullOrEmpty(column.Value.DataField) ? null : _items[row][column.Value.DataField];
						string text = value == null ? string.Empty : value.ToString();
						if (column.Value.AllowHtmlContent == InheritBool.False)
							writer.WriteEncodedText(text);
						else
							writer.Write(text);
					}
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}

			int pageCount = PageSize > 0 ? (RecordCount + PageSize - 1) / PageSize : 1;
			if (pageCount > 1)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(1, columns.Count).ToString());
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				for (int page = 0; page < pageCount; page++)
				{
					if (page == CurrentPageIndex)
					{
						writer.RenderBeginTag(HtmlTextWriterTag.B);
						writer.Write(page + 1);
						writer.RenderEndTag();
					}
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, "page:" + page) + "; return false;");
						writer.RenderBeginTag(HtmlTextWriterTag.A);
						writer.Write(page + 1);
						writer.RenderEndTag();
					}
					writer.Write(" ");
				}
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			if (_serviceError != null)
				WebServiceCall.RenderError(writer, _serviceError);
		}

		#endregion
	}
}
