/*
 * Top-level support content: featured articles plus the root categories.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Models
{
    public class SupportOverviewContent
    {
        public IList<SupportArticle> SupportArticles { get; set; }

        public IList<SupportCategory> SupportCategories { get; set; }
    }
}
