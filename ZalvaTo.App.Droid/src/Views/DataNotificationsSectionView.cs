/*
 * Shows a settings-style section about data notifications and keeps it in step with a
 * DataNotificationsSectionViewModel. The constructor inflates the section layout into this view,
 * FindViews stores its child widgets in fields, and SetupBindings pushes view-model text, child
 * view models and visibility flags onto them. FindViews must run before SetupBindings and
 * SetupAccessibility, which dereference those fields. SetupActions needs a non-null ViewModel, and
 * it gives that view model a callback that opens the preferences activity.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Util;
using Android.Views;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using LinearLayout = Android.Widget.LinearLayout;

namespace ZalvaTo.App.Droid.Views
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "This view requires a lot of dependencies.")]
	public class DataNotificationsSectionView : BaseLinearLayout<DataNotificationsSectionViewModel>
	{
		private Title2TextView _notificationsTitle;
		private BodyTextView _notificationsDescription;
		private BodyTextView _notificationsContactMethod;
		private Caption2TextView _notificationsContactMethodDetails;
		private BodyTextView _datalimitTitle;
		private Caption2TextView _dataLimit;
		private SingleElementView _dataNotificationsSingleElementView;
		private LinearLayout _receiveNotificationsLinearLayout;
		private UpdateLatencyMessageView _dataNotificationsLatencyMessageView;
		private LinearLayout _dataLatencyContainer;
		private LinearLayout _notificationsContactMethodLayout;

		/// <summary>
		/// Passes null attributes, so this constructor is for creating the view from code rather
		/// than from XML.
		/// </summary>
		public DataNotificationsSectionView(Context context) : this(context, null)
		{
		}

		public DataNotificationsSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// With this view as root, the inflater attaches the layout's children directly to this
			// layout instead of returning a detached tree.
			LayoutInflater.From(context).Inflate(Resource.Layout.data_notifications_section, this);
		}

		protected override void FindViews(View view)
		{
			base.FindViews(view);
			// Each FindView writes the widget with the given id into the referenced field; the
			// field types must match the widget types in the layout.
			view.FindView(ref _notificationsTitle, Resource.Id.notificationsTitle);
			view.FindView(ref _notificationsDescription, Resource.Id.notificationsDescription);
			view.FindView(ref _notificationsContactMethod, Resource.Id.notificationsContactMethod);
			view.FindView(ref _notificationsContactMethodDetails, Resource.Id.notificationsContactMethodDetails);
			view.FindView(ref _datalimitTitle, Resource.Id.datalimit_title);
			view.FindView(ref _dataLimit, Resource.Id.dataLimit);
			view.FindView(ref _dataNotificationsSingleElementView, Resource.Id.dataNotificationsSingleElementView);
			view.FindView(ref _receiveNotificationsLinearLayout, Resource.Id.receiveNotificationsLinearLayout);
			view.FindView(ref _dataNotificationsLatencyMessageView, Resource.Id.dataNotificationsLatencyMessageView);
			view.FindView(ref _dataLatencyContainer, Resource.Id.dataLatencyContainer);
			view.FindView(ref _notificationsContactMethodLayout, Resource.Id.notificationsContactMethodLayout);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			// Every binding is one-way, so edits made in the view never flow back to the view
			// model.
			this.OneWayBind(ViewModel, vm => vm.DataNotificationsTitleText, v => v._notificationsTitle.Text);

			this.OneWayBind(ViewModel, vm => vm.DataNotificationsDescriptionText, v => v._notificationsDescription.Text);

			this.OneWayBind(ViewModel, vm => vm.ContactMethodTitle, v => v._notificationsContactMethod.Text);

			this.OneWayBind(ViewModel, vm => vm.ContactMethodValue, v => v._notificationsContactMethodDetails.Text);

			this.OneWayBind(ViewModel, vm => vm.ReceiveNotificationsText, v => v._datalimitTitle.Text);

			this.OneWayBind(ViewModel, vm => vm.ReceiveNotificationsDescriptionText, v => v._dataLimit.Text);

			// The boolean is mapped to a Visibility value through IsVisibleConverter, so the row
			// appears or disappears as the flag changes.
			this.OneWayBind(ViewModel, vm => vm.ShowReceiveNotificationsText,
				 v => v._receiveNotificationsLinearLayout.Visibility, new IsVisibleConverter());

			// The child view receives the view model instance itself and binds its own content
			// from it.
			this.OneWayBind(ViewModel, vm => vm.SetDataNotificationsSingleElementViewModel,
				v => v._dataNotificationsSingleElementView.ViewModel);

			this.OneWayBind(ViewModel, vm => vm.ReceiveNotificationsAccessibilityLabel,
				v => v._receiveNotificationsLinearLayout.ContentDescription);

			this.OneWayBind(ViewModel, vm => vm.DataLatencyMessageViewModel,
				v => v._dataNotificationsLatencyMessageView.ViewModel);

			this.OneWayBind(ViewModel, vm => vm.ShowNotificationsLatencyView,
				 v => v._dataLatencyContainer.Visibility, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.HasDataNotificationsUpdate,
				 v => v._notificationsContactMethodLayout.Visibility, new IsVisibleConverter());
		}

		protected override void SetupActions()
		{
			base.SetupActions();
			// Plain assignment replaces any earlier callback, so the view model holds one delegate
			// and starting the activity stays here, where a Context exists.
			ViewModel.OnSetDataNotifications = DisplaySetDataNotifications;
		}

		protected override void SetupAccessibility()
		{
			base.SetupAccessibility();
			_dataNotificationsLatencyMessageView.ImportantForAccessibility = ImportantForAccessibility.Yes;
			// The title and value texts are excluded from accessibility, leaving the container's
			// ContentDescription, bound from ReceiveNotificationsAccessibilityLabel, to describe
			// the row.
			_datalimitTitle.ImportantForAccessibility = ImportantForAccessibility.No;
			_dataLimit.ImportantForAccessibility = ImportantForAccessibility.No;
		}

		private void DisplaySetDataNotifications()
		{
			// The intent is built and started from this view's own Context.
			var dataNotificationsInformationIntent = DataNotificationsPreferencesActivity.NewIntent(Context);
			Context.StartActivity(dataNotificationsInformationIntent);
		}
	}
}
