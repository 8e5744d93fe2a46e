/*
 * Wraps a title and a switch in a layout that screen readers treat as one clickable element. The
 * switch's checked state stays two-way bound to the view model, and the switch's changes are
 * re-raised through CheckedChanged. Each constructor inflates the same layout into this view. The
 * overrides then find the children, bind title, label and state, hook the switch event and reshape
 * accessibility.
 */
using System;
using Android.Content;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

using static Android.Widget.CompoundButton;

namespace ZalvaTo.App.Droid.Views
{
    public class AccessibleSwitchView : BaseLinearLayout<AccessibleSwitchViewModel>, IAccessibilityDelegate
    {

        private BodyTextView _titleView;
        private SwitchCompat _switchView;

        public event EventHandler<CheckedChangeEventArgs> CheckedChanged;

        public AccessibleSwitchView(Context context) : base(context)
        {
            Initialize(context);
        }

        public AccessibleSwitchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public AccessibleSwitchView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.accessible_switch_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _switchView, Resource.Id.accessible_title_switch);
            view.FindView(ref _titleView, Resource.Id.accessible_title_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // Two-way binding, so the switch reflects vm.Checked and a change on the switch is
            // written back to it.
            this.Bind(ViewModel, vm => vm.Checked, v => v._switchView.Checked);
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._titleView.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            _switchView.CheckedChange += SwitchStatusChanged;
            SetAccessibilityDelegate(new ClickEventAccessibilityDelegate(this));
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            _titleView.ImportantForAccessibility = ImportantForAccessibility.No;
            _switchView.ImportantForAccessibility = ImportantForAccessibility.No;
            // The children are hidden and the layout itself is the accessible node, announced
            // through the ContentDescription bound from AccessibilityLabel.
            this.ImportantForAccessibility = ImportantForAccessibility.Yes;
            Clickable = true;
            Focusable = true;
        }

        public void OnViewClickedViaAccessibility(View view)
        {
            // Toggling the inner switch, rather than setting a value, reuses its CheckedChange
            // path, so an accessibility activation reaches CheckedChanged the same way a touch
            // does.
            _switchView.Toggle();
        }

        private void SwitchStatusChanged(object sender, CheckedChangeEventArgs e)
        {
            // The sender passed on is the inner switch, not this view.
            CheckedChanged?.Invoke(sender, e);
        }
    }
}
