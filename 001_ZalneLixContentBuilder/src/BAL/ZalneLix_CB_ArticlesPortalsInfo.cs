/*
 * Represents one link between a portal and an article, with equality and hashing over both ids so
 * it can serve as a collection key.
 */
using System; 
 
 
namespace ZalneLix.ContentBuilder.BAL 
{ 
	public class ZalneLix_CB_ArticlesPortalsInfo 
	{ 
		#region Private Members 
		 
		private int mPortalId; 
		private int mArticleId; 
 
		#endregion 
 
		#region Public Properties 
		 
		public int PortalId 
		{ 
			get { return mPortalId; } 
			set { mPortalId = value; } 
		} 
 
		public int ArticleId 
		{ 
			get { return mArticleId; } 
			set { mArticleId = value; } 
		} 
 
		#endregion 
 
		#region Equatable Implementation 
		 
        public override bool Equals(Object obj)  
        { 
        	if(obj == null || this.GetType() != obj.GetType())  
			{
				return false; 
			} 
			 
			ZalneLix_CB_ArticlesPortalsInfo target = (ZalneLix_CB_ArticlesPortalsInfo)obj; 
			return mPortalId.Equals(target.PortalId) &&  
			mArticleId.Equals(target.ArticleId); 
        } 
 
        public override int GetHashCode()  
        { 
            // Both ids must match for Equals. int.GetHashCode returns the value itself, so the XOR
            // hash of PortalId 0 and ArticleId 5 is 5, and the pairs (1,2) and (2,1) share hash 3.
            return mPortalId.GetHashCode() ^  
			mArticleId.GetHashCode(); 
        } 
        #endregion 
	}     
} 
