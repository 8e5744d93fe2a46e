/*
 * Turns one support category's articles into a list of article view models, building them once in
 * the constructor through SupportArticleDatasource and using the category's name as the screen
 * title. Nothing is fetched afterwards.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// A view model for the support articles of a category.
    /// </summary>
    public class SupportArticlesViewModel : ScreenViewModel
    {
        public SupportArticlesViewModel(SupportCategory category)
        {
            ArticleViewModels = new SupportArticleDatasource(category.Articles).SupportArticleViewModels;
            ScreenTitle = category?.Name;
        }

        public List<SupportArticleViewModel> ArticleViewModels { get; set; }
        /// <summary>
        /// The page view reported for this screen is the support sub-category event.
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.SupportSubCategory.PageView;
        protected override bool HasOnlyPreloadedData => true;
    }
}
