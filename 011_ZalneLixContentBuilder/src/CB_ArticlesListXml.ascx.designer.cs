namespace ZalneLix.ContentBuilder
	{
	public partial class CB_ArticlesListXml
		{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblList;
		protected System.Web.UI.WebControls.Panel pnlList;
		protected CB_Pager PagerTop;
		protected CB_Pager PagerBottom;
		protected System.Web.UI.WebControls.Label lblErrorWarning;
		protected System.Web.UI.WebControls.PlaceHolder plcList;
		protected internal System.Web.UI.WebControls.Literal litList;
		protected internal ZalneLix.CB.ComponentArt.Web.UI.CallBack callBackData;
		protected System.Web.UI.WebControls.Literal litStyle;
		}
	}
