/*
 * Combines a super-user flag, fixed once by the constructor, with twelve separately set permission
 * flags. Each getter returns true when the super-user flag is set and otherwise returns the stored
 * flag. As a result, a super user sees every permission as granted, whatever the setters stored.
 */
namespace ZalneLix.ContentBuilder.BAL
{	
	/// <summary>
	/// This is a Info object.  It is used to move data between the database and the UI.
	/// </summary>
	public class ZalneLix_CB_PermissionsForUserInfo
	{
		/// <summary>
		/// This is the only constructor, so a caller must decide the super-user flag at creation;
		/// no property can change it later.
		/// </summary>
		public ZalneLix_CB_PermissionsForUserInfo(bool IsSuperUser)
		{
			_isSuperUser = IsSuperUser;
		}

	    public bool AllowAddNewArticle
	    {
			// With IsSuperUser true, setting AllowAddNewArticle to false still reads back true.
			// With IsSuperUser false, the read returns exactly what was set, which is false by
			// default.
			get { return _isSuperUser || mAllowAddNewArticle; }
	        set { mAllowAddNewArticle = value; }
	    }
	     
	    public bool AllowApproveArticles
	    {
			get { return _isSuperUser || mAllowApproveArticles; }
	        set { mAllowApproveArticles = value; }
	    }
	     
	    public bool AllowComments
	    {
			get { return _isSuperUser || mAllowComments; }
	        set { mAllowComments = value; }
	    }
	     
	    public bool AllowDeleteArticles
	    {
			get { return _isSuperUser || mAllowDeleteArticles; }
	        set { mAllowDeleteArticles = value; }
	    }
	     
	    public bool AllowEditArticles
	    {
			get { return _isSuperUser || mAllowEditArticles; }
	        set { mAllowEditArticles = value; }
	    }
	     
	    public bool AllowPublishArticles
	    {
			get { return _isSuperUser || mAllowPublishArticles; }
	        set { mAllowPublishArticles = value; }
	    }
	     
	    public bool AllowRating
	    {
			get { return _isSuperUser || mAllowRating; }
	        set { mAllowRating = value; }
	    }
	     
	    public bool ShowComments
	    {
			get { return _isSuperUser || mShowComments; }
	        set { mShowComments = value; }
	    }
	     
	    public bool ShowRatings
	    {
			get { return _isSuperUser || mShowRatings; }
	        set { mShowRatings = value; }
	    }
	     
	    public bool AllowViewArticles
	    {
			get { return _isSuperUser || mAllowViewArticles; }
	        set { mAllowViewArticles = value; }
	    }

		public bool AllowViewSubscriber
		{
			get { return _isSuperUser || mAllowViewSubscriber; }
			set { mAllowViewSubscriber = value; }
		}

		public bool AllowEditingComments
		{
			get { return _isSuperUser || mAllowEditingComments; }
			set { mAllowEditingComments = value; }
		}
		/// <summary>
		/// Each of these stores only the value given to its setter and is false until set.
		/// </summary>
		private bool mAllowAddNewArticle;
		private bool mAllowApproveArticles;
		private bool mAllowComments;
		private bool mAllowDeleteArticles;
		private bool mAllowEditArticles;
		private bool mAllowPublishArticles;
		private bool mAllowRating;
		private bool mShowComments;
		private bool mShowRatings;
		private bool mAllowViewArticles;
		private bool mAllowViewSubscriber;
		private bool mAllowEditingComments;

		/// <summary>
		/// Read by every getter above and written only by the constructor.
		/// </summary>
		private bool _isSuperUser;
	}

}
