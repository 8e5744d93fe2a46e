/*
 * Android fragment that shows the details of one account line. A line id and a navigation flag
 * travel through the fragment's argument bundle, are read back into fields, and are passed to the
 * view model factory. Each child section view gets its own view model and, for most sections, a
 * visibility bound one way from a boolean on the screen view model. The fragment gives the view
 * model navigation callbacks that open other activities. When loading finishes, two plain layouts
 * are filled from view model collections instead of through bindings.
 */
using System.Reactive.Linq;
using ReactiveUI;
using Android.Widget;
using Android.OS;
using Android.Views;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Fragments
{
	public class AccountLineFragment : BaseFragment<AccountLineViewModel>
	{
		/// <summary>
		/// These two field names double as bundle keys through nameof, in both NewInstance and
		/// RetrieveArguments, so renaming a field changes its key on both sides together.
		/// </summary>
		private string _lineId;
		private bool _shouldNotNavigateForward;

		private LineInfoActivationView _lineInfoActivationView;
		private LineView _lineView;
		private DeviceDetailsView _deviceDetailsView;
		private DeviceUpgradeEligibilityView _deviceUpgradeEligibilityView;
		private ProtectionPlanView _protectionPlanView;
		private LinearLayout _lineInfoLinearLayout;
		private LinearLayout _searchRatesLayout;
		private SwitchPlanSectionView _switchPlanContainerView;
		private PairedDevicesSectionView _pairedDevicesView;

		/// <summary>
		/// If the caller does not pass the flag, it is stored as true.
		/// </summary>
		public static AccountLineFragment NewInstance(string lineId, bool shouldNotNavigateForward = true)
		{
			Bundle args = new Bundle();
			args.PutArg(nameof(_lineId), lineId);
			args.PutArg(nameof(_shouldNotNavigateForward), shouldNotNavigateForward);
			return new AccountLineFragment() { Arguments = args };
		}

		protected override bool DisplaysUpArrow { get { return true; } }
		protected override int FragmentLayout { get { return Resource.Layout.fragment_account_line; } }
		protected override int SwipeRefreshLayoutResourceId { get { return Resource.Id.swipe_refresh_layout; } }

		protected override AccountLineViewModel CreateViewModel()
		{
			// Reads the fields that RetrieveArguments fills, so it gives the right view model only
			// after they have been read; before that it would get a null id and false.
			return AccountLineViewModel.NewInstance(_lineId, _shouldNotNavigateForward);
		}

		protected override void RetrieveArguments()
		{
			_lineId = Arguments.GetArg<string>(nameof(_lineId));
			_shouldNotNavigateForward = Arguments.GetArg<bool>(nameof(_shouldNotNavigateForward));
		}

		protected override void FindViews(View view)
		{
			// The base call runs first so that the views the base class looks up, such as the
			// swipe refresh layout, are found along with these sections.
			base.FindViews(view);

			view.FindView(ref _lineInfoActivationView, Resource.Id.line_info_activation_view);
			view.FindView(ref _lineView, Resource.Id.line_view);
			view.FindView(ref _deviceDetailsView, Resource.Id.device_details_view);
			view.FindView(ref _searchRatesLayout, Resource.Id.search_rates);
			view.FindView(ref _lineInfoLinearLayout, Resource.Id.linear_layout_info);
			view.FindView(ref _deviceUpgradeEligibilityView, Resource.Id.device_upgrade_eligibility_view);
			view.FindView(ref _protectionPlanView, Resource.Id.protection_plan_container_view);
			view.FindView(ref _switchPlanContainerView, Resource.Id.switch_plan_container_view);
			view.FindView(ref _pairedDevicesView, Resource.Id.fragment_paired_devices_container_view);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			// The activation section needs two bindings, one for its content and one for its
			// visibility. IsVisibleConverter turns the boolean into an Android Visibility value.
			this.OneWayBind(ViewModel,
							vm => vm.LineInfoActivationViewModel,
							v => v._lineInfoActivationView.ViewModel);

			this.OneWayBind(ViewModel,
							vm => vm.HasActivationView,
							v => v._lineInfoActivationView.Visibility,
							new IsVisibleConverter());

			this.OneWayBind(ViewModel,
							vm => vm.LineViewModel,
							v => v._lineView.ViewModel);

			this.OneWayBind(ViewModel,
							vm => vm.DeviceDetailsViewModel,
							v => v._deviceDetailsView.ViewModel);

			this.OneWayBind(ViewModel,
							vm => vm.DeviceUpgradeEligibilityViewModel,
							v => v._deviceUpgradeEligibilityView.ViewModel);

			this.OneWayBind(ViewModel,
							vm => vm.HasDeviceDetailsView,
							v => v._deviceDetailsView.Visibility,
							new IsVisibleConverter());

			// This binding sets only the content of the protection plan view; its visibility is
			// bound further down from HasProtectionPlanSection.
			this.OneWayBind(ViewModel,
							vm => vm.ProtectionPlanViewModel,
							v => v._protectionPlanView.ViewModel);

			// Switch Plan Section

			this.OneWayBind(ViewModel,
							vm => vm.HasSwitchPlanSection,
							v => v._switchPlanContainerView.Visibility,
							new IsVisibleConverter());

			// The switch plan container shows or hides through HasSwitchPlanSection, bound just
			// above, and gets its content here.
			this.OneWayBind(ViewModel,
							vm => vm.SwitchPlanSectionViewModel,
							v => v._switchPlanContainerView.ViewModel);

			// Protection Plan Section

			this.OneWayBind(ViewModel,
							vm => vm.HasProtectionPlanSection,
							v => v._protectionPlanView.Visibility,
							new IsVisibleConverter());

			// The paired devices section follows the same pattern: a visibility flag, then its own
			// view model.
			this.OneWayBind(ViewModel,
							vm => vm.HasPairedDevices,
							v => v._pairedDevicesView.Visibility,
							new IsVisibleConverter());

			this.OneWayBind(ViewModel,
							vm => vm.PairedDevicesSectionViewModel,
							v => v._pairedDevicesView.ViewModel);
		}

		protected override void SetupActions()
		{
			base.SetupActions();

			// The view model only raises these plain delegate properties, and each handler turns
			// the request into an activity launch. Assigning a handler replaces any one set
			// earlier.
			ViewModel.OnViewPlanDetails = OnViewPlanDetails;
			ViewModel.OnViewPromotionDetails = OnViewPromotionDetails;
			ViewModel.OnViewGlobalServices = OnViewGlobalServices;
			ViewModel.OnViewPastDataUsage = OnViewPastDataUsage;
			ViewModel.OnLearnMoreAboutDeviceUpgrade = LearnMoreOnDeviceUpgrade;
			ViewModel.OnNavigateToProtectionPlanDetails = NavigateToProtectionPlanDetails;
		}

		protected override void SetupLoadDataComplete()
		{
			base.SetupLoadDataComplete();

			// This runs after the base completion step, so the two lists are rebuilt from the data
			// as it stands when loading completes.
			UpdateViewOnLoad();
		}

		private void NavigateToProtectionPlanDetails(string insurancePlanId, DeviceOSType deviceOS)
		{
			// Builds the intent from Context, while some other handlers below use Activity.
			StartActivity(ProtectionPlanDetailsActivity.NewIntent(Context, insurancePlanId, deviceOS));
		}

		void OnViewPlanDetails(PlanType planType, string planName)
		{
			var intent = PlanDetailsActivity.NewIntent(Activity, planType, planName);
			StartActivity(intent);
		}

		void OnViewPromotionDetails(BaseDevice device)
		{
			var intent = PromotionDetailsActivity.NewIntent(Activity, device);
			StartActivity(intent);
		}

		void OnViewGlobalServices()
		{
			var intent = GlobalServicesActivity.NewIntent(Activity);
			StartActivity(intent);
		}

		void OnViewPastDataUsage(string lineId)
		{
			// Starts the activity through Context.StartActivity instead of the fragment's own
			// StartActivity, which the other handlers use.
			var intent = PastDataUsageActivity.NewIntent(Context, lineId);
			Context.StartActivity(intent);
		}

		void LearnMoreOnDeviceUpgrade(BaseDevice device)
		{
			var intent = UpgradeEligiblityLandingActivity.NewIntent(Context, device);
			StartActivity(intent);
		}

		void UpdateViewOnLoad()
		{
			// Both layouts are filled here directly rather than bound, so later changes to these
			// collections show up only on the next load completion.
			_lineInfoLinearLayout.BuildSingleElementList(Context, ViewModel.LineInfoViewModels);
			_searchRatesLayout.BuildSingleElementList(Context, ViewModel.GlobalAndPromotionViewModels);
		}
	}
}
