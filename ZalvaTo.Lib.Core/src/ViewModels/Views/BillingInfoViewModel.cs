/*
 * Builds display and accessibility strings for a billing address once, at construction, and
 * exposes an edit command. That command hands the original DTO to whoever assigned
 * OnDisplayEditBillingInfo.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BillingInfoViewModel : BaseViewModel
    {
        private readonly BillingAddressDTO _billingAddressDTO;

        public BillingInfoViewModel(BillingAddressDTO billingAddressDTO)
        {
            _billingAddressDTO = billingAddressDTO;
            // String concatenation turns a null first or last name into an empty string, so "Ann"
            // and "Lee" give "Ann Lee" and a missing last name leaves a trailing space.
            Name = billingAddressDTO.FirstName + " " + billingAddressDTO.LastName;

            StreetAddress = FormatedStreetAddress();
            CityStateZip = AddressUtil.FormatCityStateZip(billingAddressDTO.City, billingAddressDTO.State, billingAddressDTO.Zip);
            EditButtonText = Resources.LocalizedStrings.PaymentMethod_Edit_Billing_Info_Button;
            EditBillingInfoCommand = ReactiveCommand.Create(OnEditBillingInfo);
            EditPencilImage = "edit_pencil";
            Zip = AddressUtil.FormatZipCode(billingAddressDTO.Zip);
            // This has to come after Name, StreetAddress and CityStateZip are set, because it
            // reads all three.
            AddressAccessibilityString = $"{Name}, {StreetAddress}, {CityStateZip}";
        }

        public ReactiveCommand<Unit, Unit> EditBillingInfoCommand { get; set; }

        public Action<BillingAddressDTO> OnDisplayEditBillingInfo { get; set; }

        public string Name { get; set; }

        public string StreetAddress { get; set; }

        public string Address2 { get; set; }

        public string CityStateZip { get; set; }

        public string EditButtonText { get; set; }

        public string EditPencilImage { get; set; }

        public string Zip { get; set; }

        public string AddressAccessibilityString { get; set; }

        public void OnEditBillingInfo()
        {
            // Passes back the same DTO instance given to the constructor. If no callback is
            // assigned, the command does nothing.
            OnDisplayEditBillingInfo?.Invoke(_billingAddressDTO);
        }

        private string FormatedStreetAddress()
        {
            // Only a null Address2 is left out. Any other value, including an empty string, is
            // appended after a comma.
            if (_billingAddressDTO.Address2 != null)
            {
                return $"{_billingAddressDTO.Address1}, {_billingAddressDTO.Address2}";
            }
            else
            {
                return _billingAddressDTO.Address1;
            }
        }
    }
}
