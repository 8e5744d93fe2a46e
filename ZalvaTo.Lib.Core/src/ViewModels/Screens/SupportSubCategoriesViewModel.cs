/*
 * Builds the sub-category list for one support category and reports taps on sub-categories to
 * analytics. The list is built once in the constructor, with each entry wired to the selection
 * callback passed in. The category name becomes the screen title.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// A view model for support sub categories.
    /// </summary>
    public class SupportSubCategoriesViewModel : ScreenViewModel
    {
        public SupportSubCategoriesViewModel(SupportCategory category, Action<SupportCategory> onSubCategorySelected)
        {
            SubCategoryViewModels = new SupportCategoryDatasource(category.SubCategories, onSubCategorySelected).SupportCategoryViewModels;
            ScreenTitle = category?.Name;
        }

        public List<SupportCategoryViewModel> SubCategoryViewModels { get; set; }
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.SupportCategory.PageView;
        protected override bool HasOnlyPreloadedData => true;

        /// <summary>
        /// Sends the same event name as SupportViewModel.TrackSelectedCategory but under the
        /// sub-category element-name key, so the two screens differ only in that variable.
        /// </summary>
        public void TrackSelectedSubCategory(string subCategoryName)
        {
            var featuredData = new Dictionary<string, object> {
            {
                AnalyticsConstants.Variables.SupportSubCategory.ElementName,
                subCategoryName
            }};

            AnalyticsManager.Track("melleRiaile_selectAction_link_internalSupportLink", featuredData);

        }
    }
}
