/*
 * Adds to a selectable list item the contact-verification method it stands for, with its display
 * text passed to the SelectableViewModel base, so code reading the chosen item can get the method
 * from it.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class MobileNumberVerificationSelectableViewModel : SelectableViewModel
    {
        public MobileNumberVerificationSelectableViewModel(string primaryText, ContactInfoVerificationMethod mobileNumberVerificationMethod) : base(primaryText) =>
            MobileNumberVerificationMethod = mobileNumberVerificationMethod;

        public ContactInfoVerificationMethod MobileNumberVerificationMethod
        {
            get;
            private set;
        }
    }
}
