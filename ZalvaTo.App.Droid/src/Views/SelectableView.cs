/*
 * Shows one selectable row whose text, divider visibility and radio-button description are bound
 * to a SelectableViewModel. A selection reaches the view model's OnCellSelected callback, with the
 * row's SelectedIndex, in one of two ways: through the radio button's check-changed listener, or
 * through a click routed by ClickEventAccessibilityDelegate. For the click route, the row also
 * announces its description. The row itself is clickable only while the accessibility manager
 * reports enabled. A state-change listener, registered on attach and removed on detach, keeps that
 * setting current.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
	public class SelectableView : BaseLinearLayout<SelectableViewModel>, CompoundButton.IOnCheckedChangeListener, IAccessibilityDelegate, AccessibilityManager.IAccessibilityStateChangeListener
	{
		public Components.Buttons.SMARadioButton SelectableViewRadioButton;
		private AccessibilityManager _accessibilityManager;
		private BodyTextView _primaryTextview;
		private View _dividerLine;
		
		public SelectableView(Context context) : this(context, null)
		{
		}

		public SelectableView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_accessibilityManager = context.GetSystemService(Context.AccessibilityService) as AccessibilityManager;
			LayoutInflater.From(context).Inflate(Resource.Layout.view_selectable_view, this);
		}

		protected override void FindViews(View view)
		{
			base.FindViews(view);
			this.FindView(ref SelectableViewRadioButton, Resource.Id.SelectableViewRadioButton);
			this.FindView(ref _primaryTextview, Resource.Id.PrimaryTextview);
			this.FindView(ref _dividerLine, Resource.Id.DividerLine);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryTextview.Text);
			// The divider's visibility comes from IsLastSelectableViewInGroup through
			// IsGoneConverter, so the flag on the group's last row decides whether its divider
			// shows.
			this.OneWayBind(ViewModel, vm => vm.IsLastSelectableViewInGroup, v => v._dividerLine.Visibility, null, new IsGoneConverter());
			this.OneWayBind(ViewModel, vm => vm.AccessibilityDescription, v => v.SelectableViewRadioButton.ContentDescription);
		}

		protected override void SetupControls()
		{
			base.SetupControls();
			
			EnableCheckChangedEvent();
			
			this.SetAccessibilityDelegate(new ClickEventAccessibilityDelegate(this));
			
			SetupClickListener();
		}

		protected override void SetupAccessibility()
		{
			base.SetupAccessibility();

			// Only the radio button stays exposed, so a screen reader meets one element for the
			// row, and that element carries the AccessibilityDescription bound above.
			ImportantForAccessibility = ImportantForAccessibility.No;
			SelectableViewRadioButton.ImportantForAccessibility = ImportantForAccessibility.Yes;
			_primaryTextview.ImportantForAccessibility = ImportantForAccessibility.No;
			_dividerLine.ImportantForAccessibility = ImportantForAccessibility.No;
		}

		public void EnableCheckChangedEvent()
		{
			// Registering this view as the listener is undone by DisableCheckChangedEvent, which
			// the group view calls while it sets Checked in code.
			SelectableViewRadioButton.SetOnCheckedChangeListener(this);
		}
		
		public void DisableCheckChangedEvent()
		{
			SelectableViewRadioButton.SetOnCheckedChangeListener(null);
		}
		
		private void SetupClickListener()
		{
			// Clickability tracks the accessibility manager's IsEnabled value at the time of the
			// call. It is re-read on attach and on every accessibility state change.
			Clickable = _accessibilityManager.IsEnabled;
		}
		
		// SELECTION FROM CHECK CHANGED
		public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
		{
			// The isChecked value is ignored, so any checked change reported while the listener is
			// attached sends this row's index to OnCellSelected.
			ViewModel.OnCellSelected?.Invoke(ViewModel.SelectedIndex);
		}
		
		// SELECTION FROM CLICK
		public void OnViewClickedViaAccessibility(View view)
		{
			ViewModel.OnCellSelected?.Invoke(ViewModel.SelectedIndex);
			AccessibilityUtil.Announce(Context, ViewModel.AccessibilityDescription, 0);
		}

		public void OnAccessibilityStateChanged(bool enabled)
		{
			SetupClickListener();
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			// Lets the row's clickability follow the accessibility service being switched on or
			// off while the view is attached.
			_accessibilityManager.AddAccessibilityStateChangeListener(this);
			SetupClickListener();
		}

		protected override void OnDetachedFromWindow()
		{
			// The listener is removed before the base detach runs, so the manager no longer calls
			// back into a detached row.
			_accessibilityManager.RemoveAccessibilityStateChangeListener(this);
			base.OnDetachedFromWindow();
		}
	}
}
