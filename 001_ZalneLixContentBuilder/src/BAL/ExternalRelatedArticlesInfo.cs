using System;

namespace ZalneLix.ContentBuilder.BAL
{
    /// <summary>
    /// One link from a main article to an outside page, identified by ExternalRelatedId.
    /// </summary>
    public class ExternalRelatedArticlesInfo
    {
        public Int32 ExternalRelatedId { get; set; }
        public Int32 MainArticleId { get; set; }
        public string Image { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }
}
