/*
 * Wraps a list of support articles, or of search results converted to articles, as view models and
 * flags which one is last.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class SupportArticleDatasource
    {
        public SupportArticleDatasource(IList<SupportArticle> supportArticles) 
        {
            SupportArticleViewModels = CreateViewModels(supportArticles);
        }

        public SupportArticleDatasource(IList<SupportSearchArticle> supportSearchArticles)
        {
            SupportArticleViewModels = CreateViewModels(supportSearchArticles);
        }

        #region Public

        public List<SupportArticleViewModel> SupportArticleViewModels { get; private set; }

        #endregion

        #region Private

        private List<SupportArticleViewModel> CreateViewModels(IList<SupportArticle> supportArticles)
        {
            var count = supportArticles?.Count;
            // count is read only when the list is non-null. The second argument is true only for
            // the last item, for example index 2 of 3, and a null list gives an empty list.
            return supportArticles?.Select((article, index) => new SupportArticleViewModel(article, index == count.Value - 1)).ToList() 
                ?? new List<SupportArticleViewModel>();
        }

        private List<SupportArticleViewModel> CreateViewModels(IList<SupportSearchArticle> supportSearchArticles)
        {
            var count = supportSearchArticles?.Count;
            // Each search result becomes a SupportArticle whose Title is taken from its Link, with
            // the same last-item flag and empty result on null input as above.
            return supportSearchArticles?.Select((searchArticle, index) => new SupportArticleViewModel(new SupportArticle
            {
                Summary = searchArticle.Summary,
                Title = searchArticle.Link.Title,
                Link = searchArticle.Link
            }, index == count.Value - 1)).ToList()
                ?? new List<SupportArticleViewModel>();
        }

        #endregion
    }
}
