/*
 * Shows how much data has been used so far on a plan: the plan name, a total, a unit label and a
 * caption. Each text view is bound one way to a view model property. The container gets one
 * combined accessibility label, and the total, unit and caption views are excluded from
 * accessibility so they are not also announced one by one. The plan name stays accessible on its
 * own.
 */
using ReactiveUI;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class UsageSoFarView : BaseLinearLayout<UsageSoFarViewModel>
    {
        BodyTextView _planName;
        DisplayTextView _totalData;
        Title2TextView _gigabytes;
        BodyTextView _yourUsageSoFar;
        LinearLayout _yourUsageContainer;

        /// <summary>
        /// Passes null attributes to the two-argument constructor, so the layout is inflated in one
        /// place only.
        /// </summary>
        public UsageSoFarView(Context context) : this(context, null)
        {

        }

        public UsageSoFarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = Android.Views.LayoutInflater.From(context);
            inflater.Inflate(Resource.Layout.usage_so_far, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _planName, Resource.Id.planName);
            view.FindView(ref _totalData, Resource.Id.totalData);
            view.FindView(ref _gigabytes, Resource.Id.gigabytes);
            view.FindView(ref _yourUsageSoFar, Resource.Id.yourUsageSoFarText);
            view.FindView(ref _yourUsageContainer, Resource.Id.yourUsageContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PlanName, v => v._planName.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalData, v => v._totalData.Text);
            this.OneWayBind(ViewModel, vm => vm.GBText, v => v._gigabytes.Text);
            this.OneWayBind(ViewModel, vm => vm.YourUsageSoFarText, v => v._yourUsageSoFar.Text);
            // The container's ContentDescription is what a screen reader announces for the whole
            // usage group, in place of its separate texts.
            this.OneWayBind(ViewModel, vm => vm.YourTotalSoFarAccessibilityLabel, v => v._yourUsageContainer.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // These three views are hidden from accessibility because the container label already
            // covers them; without this their text would be announced twice.
            _gigabytes.ImportantForAccessibility = ImportantForAccessibility.No;
            _totalData.ImportantForAccessibility = ImportantForAccessibility.No;
            _yourUsageSoFar.ImportantForAccessibility = ImportantForAccessibility.No;
        }

    }
}
