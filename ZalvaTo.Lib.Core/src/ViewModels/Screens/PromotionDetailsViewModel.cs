/*
 * Builds a screen that shows a device's promotion name and description. NewInstance resolves the
 * instance from the dependency container, whose constructor sets the localized title, and then
 * wraps the device's promotion fields in a details sub-section. The page-view analytics id is
 * fixed by the override below.
 */
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PromotionDetailsViewModel : ScreenViewModel
    {
        #region Properties

        public DetailsSubSectionViewModel DetailsSubSectionViewModel { get; set; }

        #endregion

        #region Constructor
       
        /// <summary>
        /// Create a new <see cref="PromotionDetailsViewModel"/> instance.
        /// </summary> 
        public static PromotionDetailsViewModel NewInstance(BaseDevice device)
        {
            var viewModel = DependencyContainer.Get<PromotionDetailsViewModel>();
            // The middle argument is passed as null, so the sub-section gets only a name and a
            // description; a null device throws here.
            viewModel.DetailsSubSectionViewModel = new DetailsSubSectionViewModel(device.PromotionName, null, device.PromotionDescription);
            
            return viewModel;
        }

        /// <summary>
        /// Constructor
        /// </summary> 
        public PromotionDetailsViewModel()
        {
            ScreenTitle = LocalizedStrings.PromotionDetails_Title;
        }

        #endregion

        #region Override
       
        /// <summary>
        /// Gets the analytics id for opening the screen
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.PromotionalDetials.PageView;
        #endregion
    }
}
