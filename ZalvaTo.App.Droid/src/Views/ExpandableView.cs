/*
 * A collapsible Android section that shows an ExpandableViewModel's title, subtitle, detail image,
 * details and subdetails text, and divider through one-way bindings. The constructor inflates the
 * layout into the view itself, and FindViews stores its child controls in fields that the binding,
 * styling, action and accessibility steps then use. A tap on the tap container calls the view
 * model's ToggleExpansion. The view model's OnExpansionToggled callback is pointed at this view's
 * handler, which records the state and moves accessibility focus. Callers fill the body with
 * AddElement and empty it with ClearElements.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZalvaTo.Lib.Core;

namespace ZalvaTo.App.Droid.Views
{
    public class ExpandableView : BaseLinearLayout<ExpandableViewModel>
    {
        /// <summary>
        /// Written only by OnExpansionToggled. SetupControls hands it back to the view model, so a
        /// repeated setup starts in the last reported state.
        /// </summary>
        bool _isExpanded;
        RelativeLayout _titleContainer;
        BodyTextView _title;
        BodyTextView _subTitle;
        Caption2TextView _expandable_details_label;
        ImageView _detailImageView;
        LinearLayout _contentContainer;
        /// <summary>
        /// Holds the handler that AddTapHandler returned, so the next SetupControls call passes in
        /// the earlier one.
        /// </summary>
        EventHandler _tapContainerTapHandler;
        LinearLayout _tapContainer;
        View _dividerView;
        LinearLayout _details_container;
        LinearLayout _subdetails_container;
        Caption2TextView _expandable_subdetails_label;

        public ExpandableView(Context context)
            : this(context, null)
        {

        }

        public ExpandableView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout,
            // which is where FindViews looks them up.
            LayoutInflater.From(context).Inflate(Resource.Layout.expandable_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _titleContainer, Resource.Id.expandable_title_container);
            view.FindView(ref _title, Resource.Id.expandable_title);
            view.FindView(ref _detailImageView, Resource.Id.expandable_detail_view);
            view.FindView(ref _contentContainer, Resource.Id.expandable_content_container);
            view.FindView(ref _details_container, Resource.Id.expandable_details_container);
            view.FindView(ref _expandable_details_label, Resource.Id.expandable_details_text);
            view.FindView(ref _tapContainer, Resource.Id.tap_container);
            view.FindView(ref _dividerView, Resource.Id.expandable_divider);
            view.FindView(ref _subTitle, Resource.Id.expandable_subtitle);
            view.FindView(ref _subdetails_container, Resource.Id.expandable_subdetails_container);
            view.FindView(ref _expandable_subdetails_label, Resource.Id.expandable_subdetails_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
            this.OneWayBind(ViewModel, vm => vm.Subtitle, v => v._subTitle.Text);
            // The converter is built with _detailImageView itself, so FindViews must have filled
            // that field before this binding is created.
            this.OneWayBind(ViewModel,
                            vm => vm.DetailImageName,
                            v => v._detailImageView,
                            Context,
                            new StringToImageConverter(_detailImageView, false));
            // IsVisibleConverter turns the HasDetails flag into a Visibility. This hides the whole
            // details container, not just its label.
            this.OneWayBind(ViewModel,
                            vm => vm.HasDetails,
                            v => v._details_container.Visibility,
                            new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.DetailsText, v => v._expandable_details_label.Text);
            this.OneWayBind(ViewModel,
                            vm => vm.HasDivider,
                            v => v._dividerView.Visibility,
                            new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v._titleContainer.ContentDescription);
            this.OneWayBind(ViewModel,
                            vm => vm.HasSubdetails,
                            v => v._subdetails_container.Visibility,
                            new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.SubdetailsText, v => v._expandable_subdetails_label.Text);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // SubtitleTextColor is read once here and is not bound, so a later change shows only
            // after styling runs again.
            _subTitle.SetThemeBasedTextColorType(ViewModel.SubtitleTextColor);
            _dividerView.SetThemeBasedBackGroundColor(ColorResources.DividerColor);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // This is a plain assignment, not a subscription, so only the view that set up last
            // gets expansion callbacks from this view model.
            ViewModel.OnExpansionToggled = OnExpansionToggled;
        }

        void OnExpansionToggled(Boolean isExpanded)
        {
            _isExpanded = isExpanded;
            // After each toggle, accessibility focus returns to the tap control that was just
            // used.
            AccessibilityUtil.AccessibilityFocus(_tapContainer, false);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The stored state is restored into the view model before the tap handler is attached.
            ViewModel.SetExpanded(_isExpanded);
            _tapContainerTapHandler = _tapContainer.AddTapHandler(ViewModel.ToggleExpansion, _tapContainerTapHandler);
        }

        public void CaptureAccessibilityFocus()
        {
            // The title container's ContentDescription is bound to AccessibilityLabel, so the
            // focused element announces the view model's label.
            AccessibilityUtil.Focus(_titleContainer, true, 2000);
        }

        public void ClearElements()
        {
            // Only the body container is emptied. The title, details and divider are left alone.
            _contentContainer.ClearSubViews();
        }

        public void AddElement(View view)
        {
            _contentContainer.AddView(view);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Both detail labels are excluded from accessibility, so the title container's bound
            // label is what gets announced.
            _expandable_details_label.ImportantForAccessibility = ImportantForAccessibility.No;
            _expandable_subdetails_label.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
