// Stand-in for the ComponentArt Web.UI web service messages (TreeViewWebServiceRequest/Response,
// GridWebServiceSelectRequest/Response), which are outside code that can't be had. They are plain
// serializable classes that carry what the project's .asmx services read and fill. WebServiceCall
// is how a tree or grid set up for a web service reaches it, as the client library did through the
// page's script service proxy.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web;
using System.Web.Compilation;
using System.Web.Services;
using System.Web.UI;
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

	/// <summary>
	/// Runs a web method of the service a control names, in the current request (and its session).
	/// The service is found as the page's script found its proxy: among the services registered with
	/// the page's ScriptManager, the .asmx whose class has that full name.
	/// </summary>
	internal static class WebServiceCall
	{
		public static object Invoke(Control control, string service, string method, object argument)
		{
			ScriptManager manager = control.Page != null ? ScriptManager.GetCurrent(control.Page) : null;
			if (manager != null)
			{
				foreach (ServiceReference reference in manager.Services)
				{
					string path = VirtualPathUtility.ToAppRelative(control.ResolveUrl(reference.Path));
					if (!File.Exists(HttpContext.Current.Server.MapPath(path)))
						continue;
					Type type = BuildManager.GetCompiledType(path);
					if (type.FullName != service)
						continue;
					MethodInfo webMethod = type.GetMethod(method);
					if (webMethod == null || !webMethod.IsDefined(typeof(WebMethodAttribute), true))
						throw new MissingMethodException(service, method);
					try
					{
						return webMethod.Invoke(Activator.CreateInstance(type), new[] { argument });
					}
					catch (TargetInvocationException ex)
					{
						ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
					}
				}
			}
			throw new InvalidOperationException("No web service " + service + " is registered with the page's ScriptManager.");
		}

		/// <summary>Shows a failed call as the script service reports a fault: type, message and stack trace.</summary>
		public static void RenderError(HtmlTextWriter writer, Exception error)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "WebServiceError");
			writer.RenderBeginTag(HtmlTextWriterTag.Pre);
			writer.WriteEncodedText(error.GetType().FullName + ": " + error.Message + "\n" + error.StackTrace);
			writer.RenderEndTag();
		}
	}
}
