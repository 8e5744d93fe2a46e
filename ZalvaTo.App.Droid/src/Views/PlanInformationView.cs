/*
 * Presents one plan from its view model: name, price, description, a current-plan label, and two
 * buttons for switching plans or keeping the unlimited plan. Every field is filled by one-way
 * bindings, and the buttons run view model commands. The label and the buttons appear only when
 * their view model flags are true. Separate accessibility texts replace the visible name and price
 * for screen readers.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using KiteAndroidLibrary.Controls;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PlanInformationView : BaseLinearLayout<PlanInformationViewModel>
    {
        private Title2TextView _planName;
        private Caption2TextView _currentPlan;
        private BodyTextView _planPrice;
        private BodyTextView _planDescription;
        private KiteButtonPrimary _switchPlans;
        private KiteButtonSecondary _keepUnlimited;

        public PlanInformationView(Context context) : this(context, null) { }

        public PlanInformationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates straight into this view, which both constructors reach through chaining.
            View.Inflate(context, Resource.Layout.view_plan_info, this);
        }


        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _planName, Resource.Id.plan_name);
            view.FindView(ref _currentPlan, Resource.Id.current_plan);
            view.FindView(ref _planPrice, Resource.Id.plan_price);
            view.FindView(ref _planDescription, Resource.Id.plan_description);
            view.FindView(ref _switchPlans, Resource.Id.switch_plans);
            view.FindView(ref _keepUnlimited, Resource.Id.keep_unlimited);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PlanName, v => v._planName.Text);

            this.OneWayBind(ViewModel, vm => vm.CurrentPlanText, v => v._currentPlan.Text);

            this.OneWayBind(ViewModel, vm => vm.PriceText, v => v._planPrice.Text);

            this.OneWayBind(ViewModel, vm => vm.PlanDetailsText, v => v._planDescription.Text);

            // IsVisibleConverter turns the flag into a visibility, so a plan that is not the
            // current one shows no label.
            this.OneWayBind(ViewModel, vm => vm.IsCurrentPlan, v => v._currentPlan.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.CanSwitchPlans, v => v._switchPlans.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.PlanChangeButtonText, v => v._switchPlans.Text);
            // BindCommand runs ChangePlanCommand when the switch button is clicked. Its text and
            // visibility come from the bindings around it, so a hidden button cannot be pressed
            // even when the command can run.
            this.BindCommand(ViewModel, vm => vm.ChangePlanCommand, v => v._switchPlans);

            this.OneWayBind(ViewModel, vm => vm.CanKeepUnlimited, v => v._keepUnlimited.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.KeepUnlimitedText, v => v._keepUnlimited.Text);
            this.BindCommand(ViewModel, vm => vm.KeepUnlimitedCommand, v => v._keepUnlimited);

            this.OneWayBind(ViewModel, vm => vm.PriceAccessibilityText, v => v._planPrice.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.PlanNameAccessibilityText, v => v._planName.ContentDescription);

        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The current-plan label is left out of screen reader order, so its text is not read
            // as a separate item.
            _currentPlan.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
