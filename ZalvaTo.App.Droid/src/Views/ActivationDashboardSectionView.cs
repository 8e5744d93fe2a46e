/*
 * Shows one device line on the activation dashboard and turns the view model's requests into
 * screen navigation. The constructor inflates the section layout into this view. FindViews stores
 * the child widgets in fields, and SetupBindings wires view-model properties and commands onto
 * them. SetupActions gives the view model four callbacks. When the view model invokes one, the
 * matching private method builds an Intent for another activity and starts it from this view's
 * Context. The view model decides what to show and when to navigate; this class only renders and
 * launches.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive;

namespace ZalvaTo.App.Droid.Views
{
    /// <summary>
    /// The typed base supplies the ViewModel property and the FindViews, SetupBindings,
    /// SetupActions and SetupAccessibility hooks overridden below.
    /// </summary>
    public class ActivationDashboardSectionView : BaseLinearLayout<ActivationDashboardSectionViewModel>
    {
        BodyTextView _lineNameLabel;
        BodyTextView _byodLabel;
        Title3TextView _lineNumberLabel;
        ImageView _deviceImageView;
        Caption2TextView _deviceDescriptionLabel;
        Caption2TextView _imeiLabel;
        SMAPrimaryButton _activateDeviceButton;
        ImageView _overflowMenuImageView;
        ActivationDashboardSubSectionView _activationDashboardSubSectionView;

        /// <summary>
        /// Code-created instances chain to the XML constructor with no attributes.
        /// </summary>
        public ActivationDashboardSectionView (Context context) : this (context, null)
        {
        }

        public ActivationDashboardSectionView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            // Passing this view as the root attaches the inflated children to it, so they become
            // part of this section.
            LayoutInflater.From (context).Inflate (Resource.Layout.activation_dashboard_section, this);
        }

        protected override void FindViews (View view)
        {
            base.FindViews (view);
            // Each call looks up a child by resource id and stores it in the field passed by ref.
            // Note that _byodLabel maps to the byodOrWatchDescription id.
            view.FindView (ref _lineNameLabel, Resource.Id.lineNameLabel);
            view.FindView (ref _lineNumberLabel, Resource.Id.lineNumberLabel);
            view.FindView (ref _byodLabel, Resource.Id.byodOrWatchDescription);
            view.FindView (ref _deviceImageView, Resource.Id.deviceImageView);
            view.FindView (ref _deviceDescriptionLabel, Resource.Id.deviceDescriptionLabel);
            view.FindView (ref _imeiLabel, Resource.Id.imeiLabel);
            view.FindView (ref _activateDeviceButton, Resource.Id.activateDeviceButton);
            view.FindView (ref _overflowMenuImageView, Resource.Id.overflowMenuImageView);
            view.FindView (ref _activationDashboardSubSectionView, Resource.Id.activationDashboardSubSectionView);
        }

        protected override void SetupBindings ()
        {
            base.SetupBindings ();

            // View Model Bindings

            this.OneWayBind (ViewModel, vm => vm.LineName, v => v._lineNameLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.LineNumber, v => v._lineNumberLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.BYODDescription, v => v._byodLabel.Text);
            // The converter is built with the image view itself, so _deviceImageView must already
            // be set by FindViews when bindings run. The binding target is the view, not one of
            // its properties.
            this.OneWayBind (ViewModel, vm => vm.ImageUrl, v => v._deviceImageView, new UrlOrStringToImageConverter (_deviceImageView));
            this.OneWayBind (ViewModel, vm => vm.DeviceDescription, v => v._deviceDescriptionLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.IMEI, v => v._imeiLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.ActivateDeviceButtonText, v => v._activateDeviceButton.Text);
            this.OneWayBind (ViewModel, vm => vm.ActivationDashboardSubSectionViewModel, v => v._activationDashboardSubSectionView.ViewModel);
            this.OneWayBind (ViewModel, vm => vm.CanActivateDevice, v => v._activateDeviceButton.Visibility, new IsVisibleConverter ());
            // CanActivateDevice drives both the activate button and the sub-section, each through
            // a different converter.
            this.OneWayBind (ViewModel, vm => vm.CanActivateDevice, v => v._activationDashboardSubSectionView.Visibility, new IsGoneConverter ());
            // This label's visibility follows WatchOrBYODDescription while its text comes from
            // BYODDescription, so either property can change what is seen here.
            this.OneWayBind (ViewModel, vm => vm.WatchOrBYODDescription, v => v._byodLabel.Visibility, new IsVisibleConverter ());
            this.OneWayBind (ViewModel, vm => vm.DisplayOverflowMenu, v => v._overflowMenuImageView.Visibility, new IsVisibleConverter ());
            // As with the device image, the converter holds the overflow image view, so the field
            // must be found before bindings are set up.
            this.OneWayBind (ViewModel, vm => vm.OverflowMenuIconString, v => v._overflowMenuImageView, new StringToImageConverter (_overflowMenuImageView));
            this.OneWayBind (ViewModel, vm => vm.IsWatch, v => v._lineNumberLabel.Visibility, new IsGoneConverter ());

            // Command Bindings

            this.BindCommand (ViewModel, vm => vm.ActivateDeviceCommand, v => v._activateDeviceButton);
            this.BindCommand (ViewModel, vm => vm.OverflowMenuCommand, v => v._overflowMenuImageView);
        }

        protected override void SetupActions ()
        {
            base.SetupActions ();
            // Assigning these callbacks requires ViewModel to be non-null at this point. Each
            // lambda only forwards its arguments to a navigation method below.
            ViewModel.OnActivateDevice = (device, isNDEL) => NavigateToStartActivation (device, isNDEL);
            ViewModel.OnEditPhoneNumber = (device, details) => NavigateToEditPhoneNumber (device, details);
            ViewModel.OnConsentCapture = (consentCaptureUrl, device, isNDEL) => NavigateToViewAgreements (consentCaptureUrl, device, isNDEL);
            ViewModel.OnGetNewNumber = (device) => GetNewNumber (device);
        }

        protected override void SetupAccessibility ()
        {
            base.SetupAccessibility ();
            // Passing null clears any accessibility delegate on the line number label, so Android
            // uses its default accessibility handling for it.
            _lineNumberLabel.SetAccessibilityDelegate (null);
        }

        void NavigateToStartActivation (DeviceV2 device, bool isNDEL)
        {
            // Builds the start-activation intent from this view's Context; the device and isNDEL
            // flag pass through unchanged.
            var intent = StartActivationActivity.NewIntent (Context, device, isNDEL);
            Context.StartActivity (intent);
        }

        private void NavigateToEditPhoneNumber (DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            // The fixed true is passed to KeepOrEditNumberActivity along with the device and
            // activation details.
            var intent = KeepOrEditNumberActivity.NewIntent (Context, device, activationDetails, true);
            Context.StartActivity (intent);
        }

        private void NavigateToViewAgreements (string consentCaptureUrl, DeviceV2 device, bool isNDEL)
        {
            // The consent capture URL comes straight from the view model's callback, together with
            // the device and isNDEL.
            var intent = ReviewAgreementsActivity.NewIntent (Context, consentCaptureUrl, device, isNDEL);
            Context.StartActivity (intent);
        }

        void GetNewNumber (DeviceV2 device)
        {
            // Only the device is needed to open the new-number screen.
            var intent = GetNewNumberActivity.NewIntent (Context, device);
            Context.StartActivity(intent);
        }
    }
}
