/*
 * Shows a policy header, image and description from its view model, and hands a nested view model
 * to a child single-element view. It opens the change-plan screen when the view model invokes its
 * switch-to-unlimited callback. Only the attribute constructor inflates the layout. The image
 * converter is built from the image field, so the children must already be found when bindings are
 * set up.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;

namespace ZalvaTo.App.Droid.Views
{
    public class BTGPolicyView : BaseLinearLayout<BTGPolicyViewModel>
    {
        Title2TextView _btgPolicyHeaderText;
        ImageView _btgPolicyImage;
        BodyTextView _btgPolicyDescriptionText;
        SingleElementView _btgPolicySwitchToUnlimited;
        LinearLayout _btgPolicyAccessibilityContainer;

        /// <summary>
        /// This constructor chains to the attribute constructor, which inflates the layout, so
        /// FindViews has child views to find when the view is built this way.
        /// </summary>
        public BTGPolicyView(Context context) : this(context, null)
        {
        }

        public BTGPolicyView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.btg_policy_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _btgPolicyHeaderText, Resource.Id.btg_policy_header);
            view.FindView(ref _btgPolicyImage, Resource.Id.btg_policy_image);
            view.FindView(ref _btgPolicyDescriptionText, Resource.Id.btg_policy_description);
            view.FindView(ref _btgPolicySwitchToUnlimited, Resource.Id.btg_policy_switch_to_unlimited);
            view.FindView(ref _btgPolicyAccessibilityContainer, Resource.Id.btg_policy_accessibility_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.BTGPolicyHeader, v => v._btgPolicyHeaderText.Text);
            this.OneWayBind(ViewModel, vm => vm.BTGPolicyDescription, v => v._btgPolicyDescriptionText.Text);
            // The converter is given the image view found in FindViews, and it would receive null
            // if bindings ran before that. Context is passed as the conversion hint.
            this.OneWayBind(ViewModel, vm => vm.BTGPolicyImageName, v => v._btgPolicyImage, Context, new StringToImageConverter(_btgPolicyImage));
            // Replacing the nested view model on this view model re-feeds the child view.
            this.OneWayBind(ViewModel, vm => vm.BTGPolicySwitchToUnlimitedViewModel, v => v._btgPolicySwitchToUnlimited.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v._btgPolicyAccessibilityContainer.ContentDescription);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // ViewModel is dereferenced without a null check, so it must be set before actions are
            // set up. The view model later calls back with a line id and the next cycle start
            // date.
            ViewModel.OnSwitchToUnlimtedPlan = OnSwitchToUnlimtedPlan;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The container carries the accessibility label, so the image and description
            // underneath are kept out of the screen reader's path. The header stays separately
            // readable.
            _btgPolicyAccessibilityContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _btgPolicyImage.ImportantForAccessibility = ImportantForAccessibility.No;
            _btgPolicyDescriptionText.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private void OnSwitchToUnlimtedPlan(string lineId, DateTime nextCycleStartDate)
        {
            var intent = ChangePlanActivity.NewIntent(Context, lineId, nextCycleStartDate);
            Context.StartActivity(intent);
        }
    }
}
