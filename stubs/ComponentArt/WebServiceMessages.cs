// Stand-in for the ComponentArt Web.UI web service messages (TreeViewWebServiceRequest/Response,
// GridWebServiceSelectRequest/Response), which are outside code that can't be had. They are plain
// serializable classes that carry what the project's .asmx services read and fill.
using System.Xml.Serialization;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>A tree's request for nodes: Node is null for the root level, else the node being expanded.</summary>
	public class TreeViewWebServiceRequest
	{
		public TreeViewWebServiceRequest() { CustomParameter = string.Empty; }

		public string CustomParameter { get; set; }

		public TreeViewNode Node { get; set; }
	}

	public class TreeViewWebServiceResponse
	{
		private readonly TreeViewNodeCollection _nodes = new TreeViewNodeCollection();

		public TreeViewNodeCollection Nodes { get { return _nodes; } }

		public void AddNode(TreeViewNode node)
		{
			_nodes.Add(node);
		}
	}

	/// <summary>A grid's request for one page of rows; SortOrder is "ASC" or "DESC".</summary>
	public class GridWebServiceSelectRequest
	{
		public GridWebServiceSelectRequest()
		{
			CustomParameter = string.Empty;
			SortField = string.Empty;
			SortOrder = string.Empty;
		}

		public string CustomParameter { get; set; }

		public int CurrentPageIndex { get; set; }

		public int PageSize { get; set; }

		public string SortField { get; set; }

		public string SortOrder { get; set; }
	}

	public class GridWebServiceSelectResponse
	{
		/// <summary>The page of rows, any list of objects (sent as JSON by a script service).</summary>
		[XmlIgnore]
		public object Items { get; set; }

		public int RecordCount { get; set; }
	}
}
