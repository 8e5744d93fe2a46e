/*
 * Shows one list cell bound to a SlidersCellViewModel, made of a title, an image and a divider
 * line. The constructor inflates the cell layout into this view, and the overridden hooks find the
 * three children and bind each one way to the view model. The cell sets up no click handling of
 * its own.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
    public class SlidersCellView :
        BaseLinearLayout<SlidersCellViewModel>
    {
        private BodyTextView _slidersTitle;
        private ImageView _slidersImage;
        private View _divider;

        public SlidersCellView(Context context)
            : this(context, null)
        {
        }

        public SlidersCellView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_sliders_cell, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _slidersTitle, Resource.Id.sliders_cell_primary_text_view);
            view.FindView(ref _slidersImage, Resource.Id.sliders_cell_image);
            // The divider uses the same id name as the divider in the single-element row layout.
            view.FindView(ref _divider, Resource.Id.single_element_divider_line_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.SlidersPrimaryText,
                v => v._slidersTitle.Text);

            // Context is passed as the conversion hint, and the converter is built around the
            // target image view itself.
            this.OneWayBind(ViewModel, vm => vm.SlidersImageName,
                v => v._slidersImage, Context, new StringToImageConverter(_slidersImage, false));

            // ShowDividerView decides the divider's visibility through IsVisibleConverter, so the
            // view model, not the cell's position, controls the line.
            this.OneWayBind(ViewModel, vm => vm.ShowDividerView,
                v => v._divider.Visibility, null, new IsVisibleConverter());
        }
    }
}
