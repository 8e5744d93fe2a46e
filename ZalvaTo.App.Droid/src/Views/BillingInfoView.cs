/*
 * Shows a billing name and address with an edit button and a pencil icon, bound one way from a
 * BillingInfoViewModel. The constructor inflates the layout into this view, FindViews fills the
 * widget fields, and the bindings, tap handler and accessibility setting then use those fields, so
 * they rely on the lookups having run first. An edit request from the button goes through
 * EditBillingInfoCommand, and a tap on the icon calls OnEditBillingInfo. The view model's
 * OnDisplayEditBillingInfo hook, set here, opens the billing details screen.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Object = Java.Lang.Object;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingInfoView : BaseLinearLayout<BillingInfoViewModel>
    {
        BodyTextView _billingInfoName;
        BodyTextView _billingInfoStreetAddress;
        BodyTextView _billingInfoCityStateZip;
        LinearLayout _billingAddressContainer;
        ImageView _editImage;
        SMABorderlessButton _editAddressButton;
        LinearLayout _billingInfoEditImageContainer;
        /// <summary>
        /// Holds the handler returned by AddTapHandler, which is passed back into the next
        /// AddTapHandler call so the extension receives the previously attached handler.
        /// </summary>
        EventHandler _editAddressTapHandler;

        public BillingInfoView(Context context) : this(context, null)
        {
        }

        public BillingInfoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // With this view as the root, the layout's children are attached directly under this
            // LinearLayout.
            LayoutInflater.From(context).Inflate(Resource.Layout.billing_info_view, this);
        }
        
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _billingInfoName, Resource.Id.billing_info_name);
            view.FindView(ref _billingInfoStreetAddress, Resource.Id.billing_info_street_address);
            view.FindView(ref _billingInfoCityStateZip, Resource.Id.billing_info_city_state_zip);
            view.FindView(ref _billingAddressContainer, Resource.Id.billing_address_container);
            view.FindView(ref _editAddressButton, Resource.Id.edit_address_button);
            view.FindView(ref _editImage, Resource.Id.edit_image);
            view.FindView(ref _billingInfoEditImageContainer, Resource.Id.billing_info_edit_image_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            this.OneWayBind(ViewModel, vm => vm.Name, v => v._billingInfoName.Text);
            this.OneWayBind(ViewModel, vm => vm.StreetAddress, v => v._billingInfoStreetAddress.Text);
            this.OneWayBind(ViewModel, vm => vm.CityStateZip, v => v._billingInfoCityStateZip.Text);
            this.OneWayBind(ViewModel, vm => vm.EditButtonText, v => v._editAddressButton.Text);
            this.OneWayBind(ViewModel, vm => vm.AddressAccessibilityString, v => v._billingAddressContainer.ContentDescription);
            // The converter receives the image view itself and turns the pencil image string from
            // the view model into the displayed image.
            this.OneWayBind(ViewModel, vm => vm.EditPencilImage, v => v._editImage, vmToViewConverterOverride: new StringToImageConverter(_editImage, false));
            
            // Only the button is bound to the command; the pencil icon reaches the view model
            // through the tap handler set up in SetupControls.
            this.BindCommand(ViewModel, vm => vm.EditBillingInfoCommand, v => v._editAddressButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _editAddressTapHandler = _editImage.AddTapHandler(() =>
            {
                ViewModel.OnEditBillingInfo();
            }, _editAddressTapHandler);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Assigning the delegate replaces any earlier one, so requests go to this view's
            // handler from here on.
            ViewModel.OnDisplayEditBillingInfo = OnDisplayEditBillingInfo;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The icon is skipped by accessibility services; the address container's bound
            // ContentDescription supplies the spoken text for this section.
            _editImage.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        void OnDisplayEditBillingInfo(Lib.Core.DTOs.BillingAddressDTO billingAddressDTO)
        {
            var intent = PaymentMethodBillingDetailsActivity.NewIntent(Context, billingAddressDTO);
            // With ClearTop, if the details activity is already in the task, the activities above
            // it are closed instead of another copy being stacked on top.
            intent.SetFlags(ActivityFlags.ClearTop);

            Context.StartActivity(intent);
        }
    }
}
