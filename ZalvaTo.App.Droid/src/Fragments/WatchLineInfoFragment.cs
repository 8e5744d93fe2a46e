/*
 * Shows the details of one watch line. The line id and a navigation flag travel through the
 * fragment's arguments bundle, are read back into fields, and are then passed to the view model
 * factory. Bindings push the sub-view models and the visibility flags from the view model into
 * five child views. Two view model callbacks are pointed at methods that start other activities.
 * CreateViewModel reads the fields that RetrieveArguments fills, so it depends on the base class
 * calling them in that order.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Android.Content;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Fragments
{
    public class WatchLineInfoFragment : BaseFragment<WatchLineInfoViewModel>
    {
        /// <summary>
        /// Null until RetrieveArguments runs.
        /// </summary>
        string _lineId;
        bool _shouldNotNavigateForward;
        LineView _lineView;
        DeviceDetailsView _deviceDetailsView;
        DeviceUpgradeEligibilityView _deviceUpgradeEligibilityView;
        ProtectionPlanView _protectionPlanView;
        PairedDevicesSectionView _pairedDevicesView;

        /// <summary>
        /// The bundle keys are the field names taken from nameof, so the same strings are used
        /// again in RetrieveArguments and stay matched if a field is renamed.
        /// </summary>
        public static WatchLineInfoFragment NewInstance(string lineId, bool shouldNotNavigateForward = true)
        {
            var arg = new Bundle();
            arg.PutArg(nameof(_lineId), lineId);
            arg.PutArg(nameof(_shouldNotNavigateForward), shouldNotNavigateForward);
            return new WatchLineInfoFragment { Arguments = arg };
        }

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_watch_line_info;
        protected override int SwipeRefreshLayoutResourceId => Resource.Id.swipeRefresh;

        /// <summary>
        /// Uses the fields set in RetrieveArguments; if it ran before them, it would get a null id
        /// and false.
        /// </summary>
        protected override WatchLineInfoViewModel CreateViewModel()
            => WatchLineInfoViewModel.NewInstance(_lineId, _shouldNotNavigateForward);

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _lineId = Arguments.GetArg<string>(nameof(_lineId));
            // Restores the flag under the same key it was stored with in NewInstance, which
            // defaults it to true when the caller passes nothing.
            _shouldNotNavigateForward = Arguments.GetArg<bool>(nameof(_shouldNotNavigateForward));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _lineView, Resource.Id.lineView);
            view.FindView(ref _deviceDetailsView, Resource.Id.deviceDetailsView);
            view.FindView(ref _deviceUpgradeEligibilityView, Resource.Id.deviceUpgradeEligibilityView);
            view.FindView(ref _protectionPlanView, Resource.Id.protectionPlanView);
            view.FindView(ref _pairedDevicesView, Resource.Id.pairedDevicesView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // One-way bindings only flow from the view model to the views, so the child views
            // never write back.
            this.OneWayBind(ViewModel, vm => vm.LineViewModel, v => v._lineView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.DeviceDetailsViewModel, v => v._deviceDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.DeviceUpgradeEligibilityViewModel, v => v._deviceUpgradeEligibilityView.ViewModel);

            // The converter turns the view model's boolean into an Android Visibility value, so
            // each section shows or hides as its flag changes.
            this.OneWayBind(ViewModel,
                vm => vm.HasDeviceUpgradeEligibility,
                v => v._deviceUpgradeEligibilityView.Visibility,
                new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.HasDeviceDetailsView, v => v._deviceDetailsView.Visibility,
                                        new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.ProtectionPlanViewModel, v => v._protectionPlanView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasProtectionPlanSection, v => v._protectionPlanView.Visibility,
                new IsVisibleConverter());

            // The paired devices section pairs a visibility flag with its own view model, as the
            // other optional sections do.
            this.OneWayBind(ViewModel, vm => vm.HasPairedDevices,
                v => v._pairedDevicesView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.PairedDevicesSectionViewModel, v => v._pairedDevicesView.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // These are plain delegate assignments, so the view model triggers navigation through
            // the fragment without referring to Android types itself.
            ViewModel.OnLearnMoreAboutDeviceUpgrade = LearnMoreOnDeviceUpgrade;
            ViewModel.OnNavigateToProtectionPlanDetails = NavigateToProtectionPlanDetails;
        }

        void NavigateToProtectionPlanDetails(string insurancePlanId, DeviceOSType deviceOS)
        {
            // The plan id and device OS are passed on to the details activity through its intent
            // factory.
            StartActivity(ProtectionPlanDetailsActivity.NewIntent(Context, insurancePlanId, deviceOS));
        }

        void LearnMoreOnDeviceUpgrade(BaseDevice device)
        {
            // The intent built here carries the selected device to the upgrade landing screen.
            Intent intent = UpgradeEligiblityLandingActivity.NewIntent(Context, device);
            StartActivity(intent);
        }
    }
}
