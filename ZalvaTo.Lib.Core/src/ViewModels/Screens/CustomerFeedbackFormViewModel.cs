/*
 * Runs a modal feedback form made of a free-text field capped at 1500 characters and a category
 * drop-down that starts on an optional "select a category" entry. Each text change trims leading
 * whitespace and flags the field once the length reaches the cap. Save checks the length again; if
 * it passes, it shows a native thank-you alert and tracks the text and the chosen category. Close
 * only raises OnDismiss. The Action properties let the view react to picker editing, picker
 * dismissal, failed validation and dismissal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// Acts as its own drop-down handler, so category picks come back through OnItemSelected and
    /// ValidateSelection.
    /// </summary>
    public class CustomerFeedbackFormViewModel : ScreenViewModel, IDropDownHandler<FeedbackCategoryItem>, IModalViewModel
    {
        /// <summary>
        /// Used both as the text field's MaxEntryLength and as the bound in IsTextLimit, so typing
        /// and saving measure against the same number.
        /// </summary>
        protected const int characterLimit = 1500;

        protected override bool HasOnlyPreloadedData => true;

        public CustomerFeedbackFormViewModel(IDeviceManager deviceManager)
        {
            ScreenTitle = LocalizedStrings.InAppCustomerFeedback_Title;
            ShareYourFeedbackTitle = LocalizedStrings.InAppCustomerFeedback_ShareYourFeedbackTitle;
            ShareYourFeedbackMessage = LocalizedStrings.InAppCustomerFeedback_ShareYourFeedbackMessage;
            // The field shows grey text while valid and red after FailValidation sets
            // HasFailedValidation; each edit runs CustomerFeedbackTextChanged.
            CustomerFeedbackTextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.InAppCustomerFeedback_EnterYourFeedback,
                DefaultValue = string.Empty,
                MaxEntryLength = characterLimit,
                ValidTextColorType = TextColorType.Grey,
                FailedTextColorType = TextColorType.Red
            })
            {
                AccessibilityLabel = LocalizedStrings.InAppCustomerFeedback_EnterYourFeedback,
                OnTextChanged = CustomerFeedbackTextChanged
            };

            Items = new List<DropDownItem<FeedbackCategoryItem>>
            {
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.SignIn, LocalizedStrings.InAppCustomerFeedback_SignIn),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Payment, LocalizedStrings.InAppCustomerFeedback_Payment),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Performance, LocalizedStrings.InAppCustomerFeedback_Performance),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Troubleshooting, LocalizedStrings.InAppCustomerFeedback_Troubleshooting),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Features, LocalizedStrings.InAppCustomerFeedback_Features),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Design, LocalizedStrings.InAppCustomerFeedback_Design),
                new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.Other, LocalizedStrings.InAppCustomerFeedback_Other)
            };
            // Holds the position of the placeholder entry so the drop-down opens on it. On Android
            // it is appended after the seven categories, giving 7; elsewhere it is inserted first,
            // giving 0.
            int index = -1;

            if (deviceManager.Platform == DeviceOSType.Android)
            {
                Items.Add(new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.SelectACategoryOptional, LocalizedStrings.InAppCustomerFeedback_SelectACategoryOptional));
                index = Items.Count - 1;
            }
            else
            {
                Items.Insert(0, new DropDownItem<FeedbackCategoryItem>(FeedbackCategoryItem.SelectACategoryOptional, LocalizedStrings.InAppCustomerFeedback_SelectACategoryOptional));
                index = 0;
            }

            // SelectedIndex is set here so the drop-down starts on the placeholder.
            FeedbackCategoryDropDownViewModel = new DropDownViewModel<FeedbackCategoryItem>(null, 0, Items)
            {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss,
                SelectedIndex = index
            };
        }

        public string ShareYourFeedbackTitle { get; set; }

        public string ShareYourFeedbackMessage { get; set; }

        public Action OnPickerEditingAction { get; set; }

        public Action OnPickerDismissAction { get; set; }

        public Action OnFailedValidation { get; set; }

        public Action OnDismiss { get; set; }

        public ValidatableTextFieldViewModel CustomerFeedbackTextFieldViewModel { get; protected set; }

        public List<DropDownItem<FeedbackCategoryItem>> Items { get; protected set; }

        public DropDownViewModel<FeedbackCategoryItem> FeedbackCategoryDropDownViewModel { get; protected set; }

        /// <summary>
        /// Rebuilt on every read, so it reflects any entry that OnPickerEditing has removed.
        /// </summary>
        public List<string> FormattedItems => Items.Select(item => item.Display).ToList();

        /// <summary>
        /// Set only by OnItemSelected. Its ToString() value is sent as the category parameter in
        /// SendFeedBack.
        /// </summary>
        public FeedbackCategoryItem SelectedFeedbackCategoryItem { get; set; }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.ShareFeedback.PageView;

        public Action<FeedbackCategoryItem> SelectedCategoryItem { get; set; }

        public bool HasRightCTA => true;

        /// <summary>
        /// Used by both the typing path and the save path. It sets the character-limit message,
        /// marks the field as failed and then notifies the view.
        /// </summary>
        public void FailValidation()
        {
            CustomerFeedbackTextFieldViewModel.ValidationFailMessage = LocalizedStrings.InAppCustomerFeedback_CharacterLimitErrorMessage;
            CustomerFeedbackTextFieldViewModel.HasFailedValidation = true;
            OnFailedValidation?.Invoke();
        }

        protected void CustomerFeedbackTextChanged()
        {
            // Leading whitespace is not counted. If TextValue is null, charCount is null and the
            // lifted comparison is false, so no failure is raised. For example, 1500 visible
            // characters reach MaxEntryLength and trigger FailValidation.
            var newValue = CustomerFeedbackTextFieldViewModel.TextValue?.TrimStart();
            int? charCount = newValue?.Length;

            if (charCount >= CustomerFeedbackTextFieldViewModel.MaxEntryLength)
            {
                FailValidation();
            }
        }

        /// <summary>
        /// Stores the pick for SendFeedBack and forwards it to SelectedCategoryItem. It returns an
        /// already-completed task.
        /// </summary>
        public Task OnItemSelected(FeedbackCategoryItem key)
        {
            SelectedFeedbackCategoryItem = key;
            SelectedCategoryItem?.Invoke(key);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Every entry is accepted, including the placeholder.
        /// </summary>
        public bool ValidateSelection(FeedbackCategoryItem key) => true;

        /// <summary>
        /// The list starts with eight entries: seven categories plus the placeholder. Index 0 is
        /// therefore removed on the first edit only, because afterwards the count is seven. On
        /// non-Android platforms, index 0 is the placeholder.
        /// </summary>
        protected void OnPickerEditing()
        {
            if (Items.Count == 8)
            {
                Items.RemoveAt(0);
            }

            OnPickerEditingAction?.Invoke();
        }

        protected void OnPickerDismiss()
        {
            OnPickerDismissAction?.Invoke();
        }

        #region IModalViewModel

        /// <summary>
        /// Both callbacks are null, so the modal adds no extra action when it closes or saves.
        /// </summary>
        public virtual Action OnCloseDismissed { get { return null; } }

        public virtual Action OnSaveDismissed { get { return null; } }

        /// <summary>
        /// The text is trimmed the same way as in CustomerFeedbackTextChanged. If it is too long,
        /// the field is flagged and the result is false, and SendFeedBack is not called. Otherwise
        /// the result comes from SendFeedBack, which is always true.
        /// </summary>
        public virtual Task<bool> SaveValidate()
        {
            var newValue = CustomerFeedbackTextFieldViewModel.TextValue?.TrimStart();
            if (!IsTextLimit(newValue))
            {
                FailValidation();
                return Task.FromResult(false);
            }

            return SendFeedBack();
        }

        /// <summary>
        /// Closing always succeeds after raising OnDismiss.
        /// </summary>
        public virtual Task<bool> CloseValidate()
        {
            OnDismiss?.Invoke();

            return Task.FromResult(true);
        }

        public virtual void TrackSaveSelected()
        {
        }

        public virtual void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Navigation.Back_Deprecated);
        }

        public void TrackModalDismissed()
        {
        }

        #endregion

        /// <summary>
        /// The alert's OK button dismisses the form and tracks an OK event and a cancel event. The
        /// submit and thank-you events are tracked right after ShowAlert is called, and the method
        /// returns true immediately without waiting for the user to press OK.
        /// </summary>
        public Task<bool> SendFeedBack()
        {
            var options = new AlertOptions
            {
                Title = LocalizedStrings.Alert_InAppFeedbackTitle,
                Message = LocalizedStrings.Alert_InAppFeedbackMessage,
                AlertType = AlertType.Native,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    OnDismiss?.Invoke();
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                }
            };
            AlertHandler?.ShowAlert(options);

            // Records the trimmed feedback text and the category name under their parameter keys.
            var contextData = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.ShareFeedback.FeedbackParameter, CustomerFeedbackTextFieldViewModel?.TextValue?.TrimStart() },
                { AnalyticsConstants.Variables.ShareFeedback.CategoryParameter, SelectedFeedbackCategoryItem.ToString() }
            };

            AnalyticsManager.Track(AnalyticsConstants.EventNames.ShareFeedback.SubmitFeedbackAction, contextData);
            AnalyticsManager.Track(AnalyticsConstants.EventNames.ShareFeedback.ModalThanksFeedback);
            return Task.FromResult(true);
        }

        /// <summary>
        /// The bound is inclusive, so trimmed text of exactly 1500 characters passes the save
        /// check.
        /// </summary>
        private bool IsTextLimit(string newValue) => newValue.Length <= characterLimit;
    }
}
