/*
 * Shows how far a billing cycle has run as a progress bar, with a days-left label that slides
 * along the bar and points at the fill edge with one of three triangle arrows. The constructor
 * inflates the layout into this view, and the base class's FindViews, SetupBindings, StyleControls
 * and SetupAccessibility steps fill the fields and wire them to the view model. The bound Progress
 * value is then read back by SetupProgressLabel, which picks an arrow and shifts the label. That
 * positioning runs again on every size change, because it depends on measured widths.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BillCycleProgressView : BaseLinearLayout<BillCycleProgressViewModel>
    {
        /// <summary>
        /// Fill fractions that split the bar into three zones, each zone with its own arrow and
        /// label alignment.
        /// </summary>
        static readonly float leftProgressBarSetup = 0.25f;
        static readonly float rightProgressBarSetup = 0.75f;

        Caption2TextView _daysLeftLabel;
        BodyTextView _billingCycleLabel;
        ProgressBar _progressBar;
        LinearLayout _progressContainer;
        LinearLayout _daysLeftContainer;
        /// <summary>
        /// Its width stands for the full track length when turning the fill fraction into a pixel
        /// offset.
        /// </summary>
        LinearLayout custom_progress_container;
        ImageView _leftTriangle;
        ImageView _centerTriangle;
        ImageView _rightTriangle;

        public BillCycleProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater
                .From(context)
                .Inflate(Resource.Layout.bill_cycle_progress_view, this);

        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _daysLeftLabel, Resource.Id.daysLeftLabel);
            view.FindView(ref _progressBar, Resource.Id.progressBar);
            view.FindView(ref _progressContainer, Resource.Id.progressContainer);
            view.FindView(ref _leftTriangle, Resource.Id.leftTriangle);
            view.FindView(ref _centerTriangle, Resource.Id.centerTriangle);
            view.FindView(ref _daysLeftContainer, Resource.Id.daysLeftContainer);
            view.FindView(ref _rightTriangle, Resource.Id.rightTriangle);
            view.FindView(ref custom_progress_container, Resource.Id.custom_progress_container);
            view.FindView(ref _billingCycleLabel, Resource.Id.batch_status_label);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.DaysLeftText, v => v._daysLeftLabel.Text);
            // The converter turns the view model value into the bar's Progress, which
            // SetupProgressLabel reads on a 0 to 100 scale.
            this.OneWayBind(ViewModel, vm => vm.BillCycleProgress, v => v._progressBar.Progress, null, new FloatToPercentageConverter());
            // After binding progressbar Color to correct exiting color
            this.OneWayBind(ViewModel, vm => vm.IsCompletedBillCycle, v => v._progressBar, null, new BillCycleProgressViewColorConverter(Context, _progressBar));
            this.OneWayBind(ViewModel, vm => vm.BillCycleText, v => v._billingCycleLabel.Text);
            // The whole view reads out this single description, and SetupAccessibility keeps the
            // bar itself from being announced separately.
            this.OneWayBind(ViewModel, vm => vm.BillCycleAccessibilityText, v => v.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.LeftTriangleArrow, v => v._leftTriangle, Context, new StringToImageConverter(_leftTriangle, false));
            this.OneWayBind(ViewModel, vm => vm.RightTriangleArrow, v => v._rightTriangle, Context, new StringToImageConverter(_rightTriangle, false));
            this.OneWayBind(ViewModel, vm => vm.MiddleTriangleArrow, v => v._centerTriangle, Context, new StringToImageConverter(_centerTriangle, false));
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            // The child views are found only once a view model is set, and the widths are final
            // only after this layout pass.
            if (ViewModel != null)
            {
                // Post defers the repositioning until the current layout pass has finished, so
                // Width values read there are the new ones.
                Post(SetupProgressLabel);
            }
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            _progressBar.SetBackgroundTrackColor(Context, Resource.Color.antHoverBackground);
            // If the widths are still zero here, every branch yields an x of 0, and the label is
            // first placed correctly on the later OnSizeChanged.
            SetupProgressLabel();
            _daysLeftLabel.SetThemeBasedTextColor(ColorResources.InvertedTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The container is made a single accessibility node, and the bar is hidden from
            // accessibility services so they do not read out a raw percentage.
            _progressContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _progressBar.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        void SetupProgressLabel()
        {
            // All arrows are hidden first so exactly one branch below turns a single arrow back
            // on, or none if no branch matches.
            _leftTriangle.Visibility = ViewStates.Gone;
            _centerTriangle.Visibility = ViewStates.Gone;
            _rightTriangle.Visibility = ViewStates.Gone;

            /* For Arrow indicator */
            float progress = _progressBar.Progress / 100.0f;
            var totalwidth = this.custom_progress_container.Width;
            float marginOfProgress = 0.0f;
            /* 25% - 75% margin between daysLeftContainer with daysLeftLabel */
            if (progress <= leftProgressBarSetup)
            {
                marginOfProgress = totalwidth * progress;
                _leftTriangle.Visibility = ViewStates.Visible;
            }
            else if (progress >= leftProgressBarSetup && progress < rightProgressBarSetup)
            {
                // This centres the label on the fill edge. For example, a 400 px track at 50% with
                // an 80 px label gives 200 − 40 = 160.
                marginOfProgress = (totalwidth * progress) - (_daysLeftContainer.Width / 2);
                _centerTriangle.Visibility = ViewStates.Visible;
            }
            else if (progress >= rightProgressBarSetup)
            {
                // This right-aligns the label to the fill edge so it stays on the track. For
                // example, at 90% it gives 360 − 80 = 280.
                marginOfProgress = (totalwidth * progress) - (_daysLeftContainer.Width);
                _rightTriangle.Visibility = ViewStates.Visible;
            }

            // SetX sets the container's horizontal position relative to its parent, which moves
            // the label and its visible arrow together.
            _daysLeftContainer.SetX(marginOfProgress);
        }
    }
}
