/*
 * Holds the section that sends a verification code and, for non-email verification, lets the user
 * pick between text message and phone call. The constructor wires the send command to the caller's
 * delegate. For methods other than EMAIL it builds a two-cell selectable group, whose selection
 * callback updates CurrentSelectedMobileContactMethod.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using Unit = System.Reactive.Unit;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SendVerificationCodeSectionViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// The index the selectable group starts on, which is the text-message cell.
        /// </summary>
        const int DEFAULT_CELL_SELECTION = 0;

        List<BaseSelectableViewModel> _mobileNoContactMethodSelectableCells;
        #endregion

        #region Properties
        public string SendVerificationCodeButtonText { get; private set; }

        public SelectableGroupViewModel MobileNumberVerificationSelectableViewModel { get; private set; }

        public int SelectedTypeOfContact { get; private set; }

        public ContactInfoVerificationMethod CurrentSelectedMobileContactMethod { get; private set; }

        /// <summary>
        /// ReactiveCommand.Create with a Func&lt;Task&gt; yields the returned Task as the command's
        /// output. The command itself does not await the send.
        /// </summary>
        public ReactiveCommand<Unit, Task> SendVerificationCodeCommand { get; private set; }

        public bool HasContactTypeSelectableGroup { get; private set; }

        #endregion

        #region Constructors
        public SendVerificationCodeSectionViewModel(System.Func<Task> SendVerificationCode, ContactInfoVerificationMethod contactInfoVerificationMethod)
        {
            SendVerificationCodeButtonText = LocalizedStrings.SendVerificationCode_Button;

            SendVerificationCodeCommand = ReactiveCommand.Create(SendVerificationCode);

            // Only EMAIL skips the contact-type picker. Every other method gets the text and phone
            // cells.
            if (contactInfoVerificationMethod != ContactInfoVerificationMethod.EMAIL)
            {
                HasContactTypeSelectableGroup = true;

                SetUpSelectableCells();
            }
            else
            {
                HasContactTypeSelectableGroup = false;
            }
        }        
        #endregion

        #region Private
        /// <summary>
        /// Cell order matters: index 0 is TEXT and index 1 is PHONE, and ContactMethodChanged maps
        /// indexes back through this list.
        /// </summary>
        void SetUpSelectableCells()
        {
            _mobileNoContactMethodSelectableCells = new List<BaseSelectableViewModel>()
            {
                new MobileNumberVerificationSelectableViewModel(LocalizedStrings.TextMessage, ContactInfoVerificationMethod.TEXT),
                new MobileNumberVerificationSelectableViewModel(LocalizedStrings.PhoneCall, ContactInfoVerificationMethod.PHONE),
            };

            MobileNumberVerificationSelectableViewModel = new SelectableGroupViewModel(_mobileNoContactMethodSelectableCells, DEFAULT_CELL_SELECTION)
            {
                OnSelectionChanged = ContactMethodChanged
            };

            // Set to 1 regardless of the selected cell.
            SelectedTypeOfContact = 1;
        }

        #endregion

        #region Public

        /// <summary>
        /// Reads the method from the cell at the given index. The index must be 0 or 1, and the
        /// cell list exists only after SetUpSelectableCells has run for a non-email method.
        /// </summary>
        public void ContactMethodChanged(int selectedIndex) => CurrentSelectedMobileContactMethod = ((MobileNumberVerificationSelectableViewModel)_mobileNoContactMethodSelectableCells[selectedIndex]).MobileNumberVerificationMethod;

        #endregion
    }
}
