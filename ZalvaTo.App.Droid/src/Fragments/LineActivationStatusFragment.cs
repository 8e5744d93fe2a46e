/*
 * Shows the outcome of a line activation in a modal screen. NewInstance packs the inputs into the
 * fragment's Bundle, and RetrieveArguments reads them back into fields that CreateViewModel hands
 * to the view model. Four child status views are then found and bound, each to its own
 * sub-view-model and to a boolean flag that sets its visibility. The OK actions decide where to
 * navigate, depending on whether more devices remain.
 */
using Android.OS;
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using AndroidX.AppCompat.App;
using ZalvaTo.App.Droid.Views;
using ReactiveUI;
using Xamarin.Essentials;
using ZalvaTo.App.Droid.Converters;
using Android.Content;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Fragments
{
    public class LineActivationStatusFragment: ModalFragment<LineActivationStatusViewModel>
    {
        DeviceV2 _device;
        ActivationDetailsDTO _activationDetails;
        bool _isLandline;
        string _prospectDeviceIMEI;

        /// <summary>
        /// Each value is stored under a key equal to its field name; RetrieveArguments must read
        /// the same keys, so both places change together.
        /// </summary>
        public static LineActivationStatusFragment NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails, bool isLandline, string prospectDeviceIMEI)
        {
            var args = new Bundle();

            args.PutArg("_device", device);
            args.PutArg("_activationDetails", activationDetails);
            args.PutArg("_isLandline", isLandline);
            args.PutArg("_prospectDeviceIMEI", prospectDeviceIMEI);

            return new LineActivationStatusFragment { Arguments = args };
        }

        /// <summary>
        /// The Bundle is kept with the fragment, so reading it here rather than keeping the
        /// NewInstance parameters is what restores the fields when the fragment is recreated.
        /// </summary>
        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _device = Arguments.GetArg<DeviceV2>("_device");
            _activationDetails = Arguments.GetArg<ActivationDetailsDTO>("_activationDetails");
            _isLandline = Arguments.GetArg<bool>("_isLandline");
            _prospectDeviceIMEI = Arguments.GetArg<string>("_prospectDeviceIMEI");
        }

        protected override int FragmentLayout => Resource.Layout.layout_line_activation_status;

        /// <summary>
        /// Uses the four fields, which hold default values unless RetrieveArguments has already
        /// run.
        /// </summary>
        protected override LineActivationStatusViewModel CreateViewModel()
        {
            return LineActivationStatusViewModel.NewInstance(_device, _activationDetails, _isLandline, _prospectDeviceIMEI);
        }

        /// <summary>
        /// These stay null until FindViews runs, and the bindings and actions below dereference
        /// them.
        /// </summary>
        InProgressLineActivationView _inProgressLineActivationView;
        ErrorLineActivationView _errorLineActivationView;
        CompleteLineActivationView _completeLineActivationView;
        TransferInProgressLandlineActivationView _transferInProgressLandlineActivationView;
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            
            view.FindView(ref _inProgressLineActivationView, Resource.Id.view_inprogress_lineactivation);
            view.FindView(ref _completeLineActivationView, Resource.Id.view_complete_lineactivation);
            view.FindView(ref _errorLineActivationView, Resource.Id.view_error_lineactivation);
            view.FindView(ref _transferInProgressLandlineActivationView, Resource.Id.view_transfer_in_progress_lineactivation);
        }

        /// <summary>
        /// Every status view has its view model and its visibility bound separately;
        /// IsVisibleConverter turns each view model flag into a Visibility. Which view shows
        /// depends only on which flags are true, so two could show at once if two flags were set.
        /// </summary>
        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.InProgressLineActivationViewModel, v => v._inProgressLineActivationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LineActivationInProgress, v => v._inProgressLineActivationView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.ErrorLineActivationViewModel, v => v._errorLineActivationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LineActivationHasError, v => v._errorLineActivationView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.CompletedLineActivationViewModel, v => v._completeLineActivationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LineActivationHasCompleted, v => v._completeLineActivationView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.TransferInProgressLandlineActivationViewModel, v => v._transferInProgressLandlineActivationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LandlineActivationInProgress, v => v._transferInProgressLandlineActivationView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
        }

        /// <summary>
        /// Wires callbacks into objects created earlier, so ViewModel and
        /// _completeLineActivationView must already exist.
        /// </summary>
        protected override void SetupActions()
        {
            base.SetupActions();
            ViewModel.OnOkButtonPressed = NavigateToDashboard;
            _completeLineActivationView.OkButtonAction = CompleteLineActivationOkButtonPressed;
        }

        void NavigateToDashboard()
        {
            // Set before leaving the screen, so the view model sees the flag before the dashboard
            // starts.
            ViewModel.ShouldCancelPolling = true;

            var intent = ActivationDashboardActivity.NewIntent(Context, false);
            // With ClearTop, an existing dashboard in the task is brought forward and the
            // activities above it are closed, instead of stacking a second copy.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        /// <summary>
        /// When hasMoreDevices is true, the user goes back to the activation dashboard to continue
        /// with the next device.
        /// </summary>
        void CompleteLineActivationOkButtonPressed(bool hasMoreDevices)
        {
            if (hasMoreDevices)
            {
                Context.StartActivity(ActivationDashboardActivity.ReturnIntent(Context));
                return;
            }
            var intent = ProspectAccountActivity.NewIntent(Context);
            // NavigateUpTo is tried first so an existing account screen in the back stack is
            // reused; when it returns true it has already delivered the intent, so nothing more
            // is started.
            if(Activity.NavigateUpTo(intent))
            {
                return;
            }
            
            // Reached only when NavigateUpTo returns false, meaning no account screen could be
            // returned to, so the main dashboard is opened.
            var dashIntent = DashboardActivity.ReturnIntent(Context);
            Context.StartActivity(dashIntent);
        }
    }
}
