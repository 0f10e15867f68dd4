namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CB_ArticleProductDiscounts
    {
        protected global::System.Web.UI.WebControls.GridView _grdList;
        protected global::System.Web.UI.WebControls.LinkButton _btnCreateOption;
    }
}
