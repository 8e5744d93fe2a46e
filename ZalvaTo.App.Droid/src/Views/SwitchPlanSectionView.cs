/*
 * Shows a plan-switching section with a title, a description, a throttled notice with an icon, and
 * a list of plan items built from the view model. The IsBTGThrottled flag is bound through two
 * different converters, one to the throttled container's visibility and one to the description's.
 * For accessibility, the icon and label are hidden from screen readers and the container is
 * exposed as one element described by ThrottledAccessibilityLabel. When the view model calls its
 * plan-selected callback with a line ID and plan type, the view starts the switch-plan activity
 * with those values.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SwitchPlanSectionView : BaseLinearLayout<SwitchPlanSectionViewModel>
    {
        #region Private Members
        private Title2TextView _titleTextView;
        private BodyTextView _descriptionTextView;
        private BodyTextView _throttledLabel;
        private ImageView _throttledImageIcon;
        private LinearLayout _throttledContainer;
        private LinearLayout _switchPlanList;
        #endregion

        #region Constructors
        public SwitchPlanSectionView(Context context) : this(context, null)
        {
        }

        public SwitchPlanSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater
               .From(context)
               .Inflate(Resource.Layout.switch_plan_section_view, this);
        }
        #endregion

        #region BaseView Overrides
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            this.FindView(ref _titleTextView, Resource.Id.switch_plan_section_view_title);
            this.FindView(ref _descriptionTextView, Resource.Id.switch_plan_section_view_description);
            this.FindView(ref _throttledContainer, Resource.Id.switch_plan_section_view_throttled_container);
            this.FindView(ref _throttledLabel, Resource.Id.switch_plan_section_view_throttled_label);
            this.FindView(ref _throttledImageIcon, Resource.Id.switch_plan_section_view_throttled_caution_image);
            this.FindView(ref _switchPlanList, Resource.Id.switch_plan_section_view_list);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._titleTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.NonThrottledDescription, v => v._descriptionTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.ThrottledLineDescription, v => v._throttledLabel.Text);
            // The converter is given the image view's current field value at bind time, so
            // FindViews must already have assigned _throttledImageIcon or the converter receives
            // null.
            this.OneWayBind(ViewModel, vm => vm.ThrottledCautionImageName, v => v._throttledImageIcon, Context, new StringToImageConverter(_throttledImageIcon, false));
            this.OneWayBind(ViewModel, vm => vm.IsBTGThrottled, v => v._throttledContainer.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsBTGThrottled, v => v._descriptionTextView.Visibility, null, new IsGoneConverter());
            // This description is what screen readers announce for the container, because
            // SetupAccessibility hides its icon and label children.
            this.OneWayBind(ViewModel, vm => vm.ThrottledAccessibilityLabel, v => v._throttledContainer.ContentDescription);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // A single callback slot: assigning replaces any earlier handler, so only this view
            // reacts to a plan selection.
            ViewModel.OnPlanSelected = OnPlanSelected;
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The list is built from the view model's items when setup runs. Later changes to
            // SwitchPlanItemViewModels are not picked up here.
            _switchPlanList.BuildSingleElementList(Context, ViewModel.SwitchPlanItemViewModels);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Excluding the icon and label while including the container makes a screen reader
            // treat the throttled notice as one element instead of reading its parts separately.
            _throttledImageIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _throttledLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _throttledContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
        #endregion

        #region Actions
        private void OnPlanSelected(String lineID, PlanType selectedPlanType)
        {
            // The intent carries the selected line ID and plan type into the new activity, and it
            // is started from this view's own Context.
            var intent = SwitchPlanActivity.NewIntent(Context, lineID, selectedPlanType);
            Context.StartActivity(intent);
        }
        #endregion
    }
}
