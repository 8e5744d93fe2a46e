/*
 * Shows an account notifications section: the constructor inflates a layout into this linear
 * layout, FindViews stores its children in fields, SetupBindings pushes view model text,
 * visibility and child view models one way onto them, and SetupActions gives the view model a
 * callback that opens the notification preferences screen. The view model drives the content, and
 * the view only reflects it.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
	public class AccountNotificationsSectionView : BaseLinearLayout<AccountNotificationsSectionViewModel>
	{
		private Title2TextView _notificationsTitle;

		private BodyTextView _notificationsDescription;

		private SingleElementView _accountNotificationsSingleElementView;

		private UpdateLatencyMessageView _accountNotificationsLatencyMessageView;

		private BodyTextView _contactMethodLabel;

		private Caption2TextView _contactMethodValue;

		public AccountNotificationsSectionView(Context context) : this(context, null) { }

		public AccountNotificationsSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Passing this as the root attaches the inflated children directly to this layout, so
			// FindViews can look them up by id.
			Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.view_account_notifications_section, this);
		}

		protected override void FindViews(Android.Views.View view)
		{
			base.FindViews(view);

			// Each call fills the referenced field with the child whose id matches in the inflated
			// layout.
			view.FindView(ref _notificationsTitle, Resource.Id.setupNotificationMethodsTitle);
			view.FindView(ref _notificationsDescription, Resource.Id.setupNotificationMethodsDescription);
			view.FindView(ref _accountNotificationsLatencyMessageView, Resource.Id.accountSectionLatencyMessageView);
			view.FindView(ref _contactMethodLabel, Resource.Id.contactMethodLabel);
			view.FindView(ref _contactMethodValue, Resource.Id.contactMethodValue);
			view.FindView(ref _accountNotificationsSingleElementView, Resource.Id.accountNotificationsSingleElementView);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();
			this.OneWayBind(ViewModel, vm => vm.AccountNotificationsTitleText, v => v._notificationsTitle.Text);
			this.OneWayBind(ViewModel, vm => vm.AccountNotificationsDescriptionText, v => v._notificationsDescription.Text);
			// Child view models are handed to nested views, which bind their own content.
			this.OneWayBind(ViewModel, vm => vm.LatencyMessageViewModel, v => v._accountNotificationsLatencyMessageView.ViewModel);
			// The boolean flag becomes the latency view's Visibility through IsVisibleConverter.
			this.OneWayBind(ViewModel, vm => vm.ShowNotificationsLatencyView, v => v._accountNotificationsLatencyMessageView.Visibility, new IsVisibleConverter());
			this.OneWayBind(ViewModel, vm => vm.ContactMethodLabelText, v => v._contactMethodLabel.Text);
			this.OneWayBind(ViewModel, vm => vm.ContactMethodValue, v => v._contactMethodValue.Text);
			this.OneWayBind(ViewModel, vm => vm.ManageAccountNotificationsSingleElementViewModel, v => v._accountNotificationsSingleElementView.ViewModel);
		}

		protected override void SetupActions()
		{
			base.SetupActions();
			// Plain assignment replaces any earlier handler, and ViewModel must already be set
			// here or this throws.
			ViewModel.OnManageAccountNotifications = DisplayManageAccountNotifications;
		}

		private void DisplayManageAccountNotifications()
		{
			// The view's own Context both builds the intent and starts the activity.
			var intent = AccountNotificationsPreferencesActivity.NewIntent(Context);
			Context.StartActivity(intent);
		}
	}
}
