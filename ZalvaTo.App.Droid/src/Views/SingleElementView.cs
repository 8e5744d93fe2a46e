/*
 * Shows one tappable list row bound to a SingleElementViewModel, with a primary label, optional
 * detail text and detail image, an optional link icon and a divider line. The constructor inflates
 * the row layout into this view. The overridden hooks find the child views, bind them one way to
 * the view model, set the detail text color and wire up clicks. Ordinary taps and accessibility
 * clicks both go to one handler, which lets at most one selection through per half second.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class SingleElementView :
        BaseLinearLayout<SingleElementViewModel>,
        View.IOnClickListener,
        IAccessibilityDelegate
    {
        /// <summary>
        /// Set while a tap is being debounced and cleared by a thread-pool task 500 ms after the
        /// tap that set it, so further taps in that window are dropped.
        /// </summary>
        private bool _isSingleElementViewAlreadyClicked;

        public BodyTextView PrimaryLabel;
        private BodyTextView _detailLabel;
        private ImageView _detailImageView;
        private ImageView _linkImageView;
        private View _dividerLineView;
        private LinearLayout _navElementView;
        private bool _hasBindings;

        public SingleElementView(Context context)
            : this(context, null)
        {
        }

        public SingleElementView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Inflates the row layout with this view as the parent, so the children looked up in
            // FindViews are part of this view.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_single_element, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each lookup writes the child with the given id into the field passed by ref.
            view.FindView(ref PrimaryLabel, Resource.Id.single_element_primary_text_view);
            view.FindView(ref _detailLabel, Resource.Id.single_element_detail_text_view);
            view.FindView(ref _detailImageView, Resource.Id.single_element_detail_nav_image_view);
            view.FindView(ref _dividerLineView, Resource.Id.single_element_divider_line_view);
            view.FindView(ref _linkImageView, Resource.Id.single_element_link_icon);
            view.FindView(ref _navElementView, Resource.Id.single_element_container_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The bindings follow the ViewModel property, so they are made once; a view given
            // another view model keeps them instead of adding more.
            if (_hasBindings)
            {
                return;
            }
            _hasBindings = true;

            this.OneWayBind(ViewModel, vm => vm.PrimaryText,
                v => v.PrimaryLabel.Text);

            this.OneWayBind(ViewModel, vm => vm.DetailText,
                v => v._detailLabel.Text);

            // Context is passed as the conversion hint, and the converter is built around the
            // target image view itself.
            this.OneWayBind(ViewModel, vm => vm.DetailImageName,
                v => v._detailImageView, Context, new StringToImageConverter(_detailImageView, false));

            this.OneWayBind(ViewModel, vm => vm.HasDetailImage,
                v => v._detailImageView.Visibility, null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.HasDetailText,
                v => v._detailLabel.Visibility, null, new IsVisibleConverter());

            // IsLastElement drives the divider through IsGoneConverter rather than
            // IsVisibleConverter, so the mapping is the reverse of the detail bindings above.
            this.OneWayBind(ViewModel, vm => vm.IsLastElement,
                v => v._dividerLineView.Visibility, null, new IsGoneConverter());

            this.OneWayBind(ViewModel, vm => vm.LinkImageName,
                v => v._linkImageView, Context, new StringToImageConverter(_linkImageView, false));

            this.OneWayBind(ViewModel, vm => vm.ShowLinkImage,
                v => v._linkImageView.Visibility, null, new IsVisibleConverter());

            // The accessibility label is set on the container, not on the primary label.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel,
                v => v._navElementView.ContentDescription);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // Reads ViewModel directly, so a view model must already be assigned when this runs.
            ThemeUtil.SetThemeBasedTextColorType(_detailLabel, ViewModel.TextColor);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Registers this view as its own click listener, so taps anywhere on the row reach
            // OnClick.
            this.SetOnClickListener(this);

            // The delegate is given this view as its IAccessibilityDelegate, so an accessibility
            // click on the primary label joins the same path as a tap.
            PrimaryLabel?.SetAccessibilityDelegate(
                new ClickEventAccessibilityDelegate(this));
        }

        public void OnClick(View v)
        {
            TriggerTapHandler();
        }

        public void OnViewClickedViaAccessibility(View view)
        {
            TriggerTapHandler();
        }

        private void TriggerTapHandler()
        {
            if (!_isSingleElementViewAlreadyClicked)
            {
                // The flag is set before the callback runs, so a tap made during the callback or
                // within 500 ms is ignored. For example, taps at 0 ms and 200 ms select once, and
                // a tap at 600 ms selects again.
                _isSingleElementViewAlreadyClicked = true;

                // A missing view model or handler still starts the 500 ms window.
                ViewModel?.OnElementSelected?.Invoke();

                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    _isSingleElementViewAlreadyClicked = false;
                });
            }
        }
    }
}
