/*
 * Provides the base for a modal screen that edits a single text value. Assigning EditOptions
 * builds the text field view model from the options' hint, error message, secure flag and existing
 * value. SaveValidate trims the entered text. If the result is empty, it marks the field failed
 * and returns false without calling Save; otherwise the subclass's Save receives the trimmed text.
 * EditOptions must be set before ScreenTitle, FailValidation or SaveValidate are used, because
 * they read it and TextFieldViewModel directly.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
	public abstract class BaseEditFieldViewModel : ScreenViewModel, IModalViewModel
	{
		private readonly IDeviceManager _deviceManager;
		private EditFieldOptions _editOptions;

		public BaseEditFieldViewModel()
		{
			_deviceManager = DependencyContainer.Get<IDeviceManager>();
		}

		public ValidatableTextFieldViewModel TextFieldViewModel { get; private set; }

		public bool HasRightCTA
		{
			get { return true; }
		}

		public string ScreenTitle
		{
			get
			{
				return EditOptions.ScreenTitle;
			}
		}

		protected EditFieldOptions EditOptions
		{
			get
			{
				return _editOptions;
			}
			set
			{
				_editOptions = value;
				// Each assignment replaces TextFieldViewModel with a new instance, so text typed
				// into a previous field is not carried over.
				TextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
				{
					Placeholder = value.HintText,
					ErrorMessage = value.ErrorMessage,
					IsSecure = value.IsSecure,
					IsEnabled = true,
					MaxEntryLength = -1,
					DefaultValue = value.ExistingValue
				});
			}
		}

		protected void FailValidation()
		{
			if (_deviceManager.ClientType == ClientType.Android)
			{
				// On Android only, the error is folded into the accessibility description, for
				// example hint "Email" and error "Required" give "Email, Required".
				TextFieldViewModel.AccessibilityDescription = $"{EditOptions.HintText}, {EditOptions.ErrorMessage}";
			}

			TextFieldViewModel.ValidationFailMessage = EditOptions.ErrorMessage;
			TextFieldViewModel.HasFailedValidation = true;

			OnFailedValidation?.Invoke();
		}

		public abstract Task<bool> Save(string newValue);

		#region IModalViewModel
		public Action OnFailedValidation { get; set; }

		protected override bool HasOnlyPreloadedData
		{
			get
			{
				return true;
			}
		}

		public virtual Task<bool> SaveValidate()
		{
			// A null TextValue is treated the same as whitespace-only input such as "   ": both
			// end up empty and fail validation.
			var trimmedValue = TextFieldViewModel.TextValue?.Trim();
			if (string.IsNullOrEmpty(trimmedValue))
			{
				FailValidation();
				return Task.FromResult(false);
			}

			return Save(trimmedValue);
		}

		public Task<bool> CloseValidate()
		{
			return Task.FromResult(true);
		}

		/// <summary>
		/// The null-conditional lets these return null instead of throwing when read before
		/// EditOptions is assigned.
		/// </summary>
		public Action OnSaveDismissed => EditOptions?.OnSaveDismissed;
		public Action OnCloseDismissed => EditOptions?.OnCloseDismissed;

		public abstract void TrackSaveSelected();
		public abstract void TrackCloseSelected();

		public abstract void TrackModalDismissed();
		#endregion IModalViewModel
	}
}
