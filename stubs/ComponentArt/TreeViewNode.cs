// Stand-in for the ComponentArt Web.UI TreeViewNode and TreeViewNodeCollection, which are outside
// code that can't be had. A node is a plain object (like ListItem) so the tree's web service can
// send it as XML; it keeps what the code sets and renders its own line (check box, image, text).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Xml.Serialization;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>One node of a TreeView; Text is shown as markup, as the callers build it.</summary>
	public class TreeViewNode
	{
		private readonly TreeViewNodeCollection _nodes;

		public TreeViewNode()
		{
			_nodes = new TreeViewNodeCollection(this);
		}

		public string ID { get; set; }

		public string Text { get; set; }

		public string Value { get; set; }

		public string ImageUrl { get; set; }

		public bool Expanded { get; set; }

		public bool ShowCheckBox { get; set; }

		public bool Checked { get; set; }

		/// <summary>Set by the web service: the node's children come from the service.</summary>
		public bool UseWebService { get; set; }

		/// <summary>ID of one of the tree's ServerTemplates, used to render this node's text.</summary>
		public string ServerTemplateId { get; set; }

		public TreeViewNodeCollection Nodes { get { return _nodes; } }

		/// <summary>The node this one is in, or null for a root node.</summary>
		[XmlIgnore]
		[System.Web.Script.Serialization.ScriptIgnore]
		public TreeViewNode ParentNode { get; internal set; }

		/// <summary>The tree this node is in (through its root), or null.</summary>
		internal TreeView TreeView
		{
			get
			{
				TreeViewNode root = this;
				while (root.ParentNode != null)
					root = root.ParentNode;
				return root._tree;
			}
		}

		internal TreeView _tree;

		/// <summary>Path of child indexes from the root, such as "0_2_1"; names the node in posted data.</summary>
		internal string Path
		{
			get
			{
				TreeViewNodeCollection siblings = ParentNode != null ? ParentNode.Nodes : (_tree != null ? _tree.Nodes : null);
				string index = siblings != null ? siblings.IndexOf(this).ToString() : "0";
				return ParentNode != null ? ParentNode.Path + "_" + index : index;
			}
		}

		public void ExpandAll()
		{
			Expanded = true;
			foreach (TreeViewNode node in _nodes)
				node.ExpandAll();
		}

		/// <summary>Renders this node's own line; its children are rendered by the tree.</summary>
		public void RenderControl(HtmlTextWriter writer)
		{
			TreeView tree = TreeView;
			string path = Path;
			if (ShowCheckBox)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
				if (tree != null)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Name, tree.CheckBoxName);
					writer.AddAttribute(HtmlTextWriterAttribute.Value, path);
					string onclick = tree.CheckClickScript(this);
					if (onclick != null)
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onclick);
				}
				if (Checked)
					writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
			if (!string.IsNullOrEmpty(ImageUrl))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Src, tree != null ? tree.ResolveClientUrl(ImageUrl) : ImageUrl);
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
			string onselect = tree != null ? tree.SelectClickScript(this) : null;
			if (onselect != null)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onselect);
			}
			if (tree != null && tree.SelectedNode == this)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "SelectedTreeNode");
			writer.RenderBeginTag(onselect != null ? HtmlTextWriterTag.A : HtmlTextWriterTag.Span);
			if (tree == null || !tree.RenderServerTemplate(this, writer))
				writer.Write(Text);
			writer.RenderEndTag();
		}

		/// <summary>The node's ID, so a node kept in session reads back as the ID FindNodeById takes.</summary>
		public override string ToString()
		{
			return ID ?? string.Empty;
		}

		internal object SaveState()
		{
			object[] children = new object[_nodes.Count];
			for (int i = 0; i < children.Length; i++)
				children[i] = _nodes[i].SaveState();
			return new object[] { ID, Text, Value, ImageUrl, Expanded, ShowCheckBox, Checked, UseWebService, ServerTemplateId, children };
		}

		internal static TreeViewNode LoadState(object state)
		{
			object[] s = (object[])state;
			TreeViewNode node = new TreeViewNode
			{
				ID = (string)s[0],
				Text = (string)s[1],
				Value = (string)s[2],
				ImageUrl = (string)s[3],
				Expanded = (bool)s[4],
				ShowCheckBox = (bool)s[5],
				Checked = (bool)s[6],
				UseWebService = (bool)s[7],
				ServerTemplateId = (string)s[8],
			};
			foreach (object child in (object[])s[9])
				node.Nodes.Add(LoadState(child));
			return node;
		}
	}

	/// <summary>The nodes of a tree or of a node; adding a node makes this collection's node its parent.</summary>
	public class TreeViewNodeCollection : Collection<TreeViewNode>
	{
		private readonly TreeViewNode _ownerNode;
		private readonly TreeView _ownerTree;

		public TreeViewNodeCollection() { }

		internal TreeViewNodeCollection(TreeViewNode owner) { _ownerNode = owner; }

		internal TreeViewNodeCollection(TreeView owner) { _ownerTree = owner; }

		protected override void InsertItem(int index, TreeViewNode item)
		{
			Attach(item);
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, TreeViewNode item)
		{
			Detach(this[index]);
			Attach(item);
			base.SetItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			Detach(this[index]);
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (TreeViewNode node in this)
				Detach(node);
			base.ClearItems();
		}

		private void Attach(TreeViewNode node)
		{
			node.ParentNode = _ownerNode;
			node._tree = _ownerTree;
		}

		private static void Detach(TreeViewNode node)
		{
			node.ParentNode = null;
			node._tree = null;
		}

		/// <summary>This collection's nodes and all their descendants, depth first.</summary>
		internal IEnumerable<TreeViewNode> All()
		{
			foreach (TreeViewNode node in this)
			{
				yield return node;
				foreach (TreeViewNode child in node.Nodes.All())
					yield return child;
			}
		}
	}
}
