// Stand-in for the ComponentArt Web.UI TreeView (with TreeViewNodeEventArgs and the navigation
// server templates), which is outside code that can't be had. It keeps its nodes in view state,
// renders them as nested lists (<details> for nodes with children, check boxes as inputs), reads
// the posted check boxes and selection back, and raises NodeCheckChanged and NodeSelected. The
// ClientSideOn* names are called from the rendered onclick with a plain {ID, Value, Checked}
// object; no client script library is rebuilt. A tree naming a WebService and WebServiceMethod
// loads its nodes from that web method as it renders (WebServiceCall): the root level, then each
// node set to UseWebService, with the request made from WebServiceCustomParameter; a check changed
// on postback goes to the service's method named by ClientSideOnNodeCheckChanged, with the node's value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class TreeView : WebControl, INamingContainer, IPostBackDataHandler, IPostBackEventHandler
	{
		public delegate void NodeCheckChangedEventHandler(object sender, TreeViewNodeEventArgs e);

		public delegate void NodeSelectedEventHandler(object sender, TreeViewNodeEventArgs e);

		private readonly TreeViewNodeCollection _nodes;
		private readonly NavigationCustomTemplateCollection _serverTemplates = new NavigationCustomTemplateCollection();
		private readonly List<TreeViewNode> _changedNodes = new List<TreeViewNode>();
		private TreeViewNode _selectedNode;
		private Exception _serviceError;

		public TreeView()
		{
			_nodes = new TreeViewNodeCollection(this);
			LineImagesFolderUrl = string.Empty;
		}

		public event NodeCheckChangedEventHandler NodeCheckChanged;

		public event NodeSelectedEventHandler NodeSelected;

		public string AppKey { get; set; }

		public bool AutoScroll { get; set; }

		public string LineImagesFolderUrl { get; set; }

		/// <summary>Name of a page script function called with the node when its text is clicked.</summary>
		public string ClientSideOnNodeSelect { get; set; }

		/// <summary>Name of a page script function called with the node when its check box is clicked;
		/// with a WebService, the name of that service's method the node's value goes to.</summary>
		public string ClientSideOnNodeCheckChanged { get; set; }

		/// <summary>Full class name of the web service (registered with the ScriptManager) the nodes come from.</summary>
		public string WebService { get; set; }

		/// <summary>The web method that answers a TreeViewWebServiceRequest with the nodes under its Node.</summary>
		public string WebServiceMethod { get; set; }

		public string WebServiceCustomParameter { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TreeViewNodeCollection Nodes { get { return _nodes; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public NavigationCustomTemplateCollection ServerTemplates { get { return _serverTemplates; } }

		/// <summary>The selected node; null once that node is no longer in this tree (as after Nodes.Clear()).</summary>
		[Browsable(false)]
		public TreeViewNode SelectedNode
		{
			get { return _selectedNode != null && _selectedNode.TreeView == this ? _selectedNode : null; }
			set { _selectedNode = value; }
		}

		[Browsable(false)]
		public TreeViewNode[] CheckedNodes
		{
			get { return _nodes.All().Where(n => n.Checked).ToArray(); }
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		internal string CheckBoxName { get { return UniqueID + IdSeparator + "chk"; } }

		public TreeViewNode FindNodeById(string id)
		{
			return _nodes.All().FirstOrDefault(n => n.ID != null && n.ID == id);
		}

		public void ExpandAll()
		{
			foreach (TreeViewNode node in _nodes)
				node.ExpandAll();
		}

		private TreeViewNode FindNodeByPath(string path)
		{
			return _nodes.All().FirstOrDefault(n => n.Path == path);
		}

		#region State and postback

		protected override object SaveViewState()
		{
			object[] nodes = _nodes.Select(n => n.SaveState()).ToArray();
			return new object[] { base.SaveViewState(), nodes, SelectedNode != null ? SelectedNode.Path : null };
		}

		protected override void LoadViewState(object savedState)
		{
			object[] state = (object[])savedState;
			base.LoadViewState(state[0]);
			_nodes.Clear();
			foreach (object node in (object[])state[1])
				_nodes.Add(TreeViewNode.LoadState(node));
			if (state[2] != null)
				_selectedNode = FindNodeByPath((string)state[2]);
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string selected = postCollection[postDataKey];
			if (!string.IsNullOrEmpty(selected))
				_selectedNode = FindNodeByPath(selected) ?? SelectedNode;

			HashSet<string> checkedPaths = new HashSet<string>(postCollection.GetValues(CheckBoxName) ?? new string[0]);
			_changedNodes.Clear();
			foreach (TreeViewNode node in _nodes.All())
			{
				if (!node.ShowCheckBox)
					continue;
				bool isChecked = checkedPaths.Contains(node.Path);
				if (isChecked != node.Checked)
				{
					node.Checked = isChecked;
					_changedNodes.Add(node);
				}
			}
			return _changedNodes.Count > 0;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			foreach (TreeViewNode node in _changedNodes)
			{
				if (!string.IsNullOrEmpty(WebService) && !string.IsNullOrEmpty(ClientSideOnNodeCheckChanged))
					WebServiceCall.Invoke(this, WebService, ClientSideOnNodeCheckChanged, node.Value);
				if (NodeCheckChanged != null)
					NodeCheckChanged(this, new TreeViewNodeEventArgs(node));
			}
			_changedNodes.Clear();
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			if (eventArgument != null && eventArgument.StartsWith("select:"))
			{
				TreeViewNode node = FindNodeByPath(eventArgument.Substring(7));
				if (node != null)
				{
					_selectedNode = node;
					if (NodeSelected != null)
						NodeSelected(this, new TreeViewNodeEventArgs(node));
				}
			}
		}

		#endregion

		#region Web service

		/// <summary>An empty tree with a web service loads its nodes before its state is saved.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!string.IsNullOrEmpty(WebService) && _nodes.Count == 0)
				LoadNodes(null);
		}

		/// <summary>Adds the nodes the web method returns under parent (null: the root level), and loads
		/// the children of each returned node set to UseWebService, as expanding it did. A failed call
		/// stops the loading and shows in the tree.</summary>
		private void LoadNodes(TreeViewNode parent)
		{
			TreeViewWebServiceResponse response;
			try
			{
				response = (TreeViewWebServiceResponse)WebServiceCall.Invoke(this, WebService, WebServiceMethod,
					new TreeViewWebServiceRequest { CustomParameter = WebServiceCustomParameter ?? string.Empty, Node = parent });
			}
			catch (Exception ex)
			{
				_serviceError = ex;
				return;
			}
			foreach (TreeViewNode node in response.Nodes.ToList())
			{
				(parent != null ? parent.Nodes : _nodes).Add(node);
				if (node.UseWebService && node.Nodes.Count == 0 && _serviceError == null)
					LoadNodes(node);
			}
		}

		#endregion

		#region Rendering

		/// <summary>onclick of a node's check box: the client handler if named, else a postback when NodeCheckChanged is handled.</summary>
		internal string CheckClickScript(TreeViewNode node)
		{
			if (!string.IsNullOrEmpty(ClientSideOnNodeCheckChanged))
				return ClientCall(ClientSideOnNodeCheckChanged, node, "this.checked") + ";";
			if (NodeCheckChanged != null && Page != null)
				return Page.ClientScript.GetPostBackEventReference(this, string.Empty) + ";";
			return null;
		}

		/// <summary>onclick of a node's text: the client handler if named, else a postback that selects the node.</summary>
		internal string SelectClickScript(TreeViewNode node)
		{
			if (!string.IsNullOrEmpty(ClientSideOnNodeSelect))
				return ClientCall(ClientSideOnNodeSelect, node, node.Checked ? "true" : "false") + "; return false;";
			if (Page != null)
				return Page.ClientScript.GetPostBackEventReference(this, "select:" + node.Path) + "; return false;";
			return null;
		}

		private static string ClientCall(string function, TreeViewNode node, string isChecked)
		{
			string handler = "window['" + HttpUtility.JavaScriptStringEncode(function) + "']";
			return "if (" + handler + ") " + handler + "({ID: '" + HttpUtility.JavaScriptStringEncode(node.ID ?? string.Empty)
				+ "', Value: '" + HttpUtility.JavaScriptStringEncode(node.Value ?? string.Empty) + "', Checked: " + isChecked + "})";
		}

		/// <summary>Renders the node's text through its server template, when the tree has one with that ID.</summary>
		internal bool RenderServerTemplate(TreeViewNode node, HtmlTextWriter writer)
		{
			NavigationCustomTemplate template = _serverTemplates.Find(node.ServerTemplateId);
			if (template == null || template.Template == null)
				return false;
			NavigationTemplateContainer container = new NavigationTemplateContainer(node);
			template.Template.InstantiateIn(container);
			Controls.Add(container);
			container.RenderControl(writer);
			return true;
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			if (AutoScroll)
				writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			Controls.Clear();
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedNode != null ? SelectedNode.Path : string.Empty);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			RenderNodes(_nodes, writer);
			if (_serviceError != null)
				WebServiceCall.RenderError(writer, _serviceError);
		}

		/// <summary>Nodes with children render as &lt;details&gt;, open when expanded or above the selected node.</summary>
		private void RenderNodes(TreeViewNodeCollection nodes, HtmlTextWriter writer)
		{
			if (nodes.Count == 0)
				return;
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (TreeViewNode node in nodes)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				if (node.Nodes.Count > 0)
				{
					if (node.Expanded || IsAbove(node, SelectedNode))
						writer.AddAttribute("open", "open");
					writer.RenderBeginTag("details");
					writer.RenderBeginTag("summary");
					node.RenderControl(writer);
					writer.RenderEndTag();
					RenderNodes(node.Nodes, writer);
					writer.RenderEndTag();
				}
				else
				{
					node.RenderControl(writer);
				}
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}

		private static bool IsAbove(TreeViewNode node, TreeViewNode descendant)
		{
			for (TreeViewNode parent = descendant != null ? descendant.ParentNode : null; parent != null; parent = parent.ParentNode)
				if (parent == node)
					return true;
			return false;
		}

		#endregion
	}

	public class TreeViewNodeEventArgs : EventArgs
	{
		public TreeViewNodeEventArgs(TreeViewNode node) { Node = node; }

		public TreeViewNode Node { get; private set; }
	}

	/// <summary>A server template of a navigation control (here the TreeView), found by its ID.</summary>
	[ParseChildren(true)]
	public class NavigationCustomTemplate
	{
		public string ID { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(NavigationTemplateContainer))]
		public ITemplate Template { get; set; }
	}

	public class NavigationCustomTemplateCollection : Collection<NavigationCustomTemplate>
	{
		internal NavigationCustomTemplate Find(string id)
		{
			return string.IsNullOrEmpty(id) ? null : this.FirstOrDefault(t => t.ID == id);
		}
	}

	/// <summary>What a navigation server template is instantiated in; Attributes hold the node's Text, Value, ID and ImageUrl.</summary>
	public class NavigationTemplateContainer : Control, INamingContainer
	{
		private readonly System.Web.UI.AttributeCollection _attributes = new System.Web.UI.AttributeCollection(new StateBag(true));

		public NavigationTemplateContainer(TreeViewNode node)
		{
			_attributes["Text"] = node.Text;
			_attributes["Value"] = node.Value;
			_attributes["ID"] = node.ID;
			_attributes["ImageUrl"] = node.ImageUrl;
		}

		public System.Web.UI.AttributeCollection Attributes { get { return _attributes; } }
	}
}
