/*
 * Fragment that hands a DeviceV2 to its view model and binds the view model's texts and two
 * commands to a text view and two buttons. The device travels through the fragment's argument
 * bundle under the "_device" key. NewInstance stores it, RetrieveArguments reads it back, and
 * CreateViewModel depends on that field. When the view model calls OnReturnToDashboard, the
 * fragment opens ActivationDashboardActivity.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Microsoft.AppCenter.Analytics;
using ReactiveUI;
using Serilog;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using View = Android.Views.View;

namespace ZalvaTo.App.Droid.Fragments
{
    public class GetNewNumberFragment : BaseFragment<GetNewNumberViewModel>
    {
        private DeviceV2 _device;
        private BodyTextView _getNewNumberText;
        private SMAPrimaryButton _getNewNumberButton;
        private SMABorderlessButton _cancelButton;
        
        
        #region Lifecycle
        /// <summary>
        /// Use this rather than the constructor: the device rides in Arguments, which Android
        /// restores when it recreates the fragment.
        /// </summary>
        public static GetNewNumberFragment NewInstance(DeviceV2 device)
        {
            return new GetNewNumberFragment()
            {
                Arguments = new Bundle().PutArg("_device", device)
            };
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _device = Arguments.GetArg<DeviceV2>("_device");
        }

        protected override int FragmentLayout => Resource.Layout.fragment_get_new_number;

        /// <summary>
        /// Relies on _device having been set by RetrieveArguments.
        /// </summary>
        protected override GetNewNumberViewModel CreateViewModel() => GetNewNumberViewModel.NewInstance(_device);

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView<BodyTextView>(ref _getNewNumberText, Resource.Id.get_new_number_text);
            view.FindView<SMAPrimaryButton>(ref _getNewNumberButton, Resource.Id.get_new_number_button);
            view.FindView<SMABorderlessButton>(ref _cancelButton, Resource.Id.cancel_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // One-way bindings push view model text into the views; nothing flows back.
            this.OneWayBind(ViewModel, vm => vm.GetNewNumberDescription, v => v._getNewNumberText.Text);
            this.OneWayBind(ViewModel, vm => vm.GetNewNumberButtonText, v => v._getNewNumberButton.Text);
            this.OneWayBind(ViewModel, vm => vm.CancelButtonText, v => v._cancelButton.Text);
            // BindCommand runs the command on click and ties the button's enabled state to whether
            // the command can execute.
            this.BindCommand(ViewModel, vm => vm.GetNewNumberCommand, v => v._getNewNumberButton);
            this.BindCommand(ViewModel, vm => vm.CancelCTA, v => v._cancelButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Assignment replaces any handler set earlier rather than adding another.
            ViewModel.OnReturnToDashboard = NavigateToActivationDashboard;
        }

        private void NavigateToActivationDashboard()
        {
            var activationIntent = ActivationDashboardActivity.NewIntent(Context);
            // If the dashboard is already in the task, the activities above it are finished rather
            // than left on the back stack.
            activationIntent.SetFlags(ActivityFlags.ClearTop);
            Context.StartActivity(activationIntent);
        }
        
        #endregion
    }
}
