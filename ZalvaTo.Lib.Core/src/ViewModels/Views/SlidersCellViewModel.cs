/*
 * Holds a sliders cell's label and divider flag, plus fixed image names for the sliders icon and
 * the trailing chevron.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class SlidersCellViewModel : BaseViewModel {
        public SlidersCellViewModel(string slidersPrimaryText, bool showDividerView) {
            SlidersPrimaryText = slidersPrimaryText;
            ShowDividerView = showDividerView;
        }

        public bool ShowDividerView { get; set; }
        public string SlidersPrimaryText { get; set; }
        public string SlidersImageName => "ki_sliders";
        public string ChevronImageName => "ki_chevron_right";
    }
}
