/*
 * Provides the base for a modal screen that edits several text values at once. Assigning
 * EditOptionsList adds one text field view model per option, in the same order, so positions in
 * TextFieldViewModels and EditOptionsList refer to the same field. Every field's text change calls
 * DetermineTextChanged, which enables saving when any field reports valid text and raises
 * OnSaveEnabled or OnSaveDisabled. SaveValidate trims every field. If any field is empty, it marks
 * those positions failed, reports them to analytics and OnFailedValidation, and returns false.
 * Otherwise Save receives the trimmed values in field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
	public abstract class BaseEditFieldsListViewModel : ScreenViewModel, IModalViewModel
	{
		private readonly IDeviceManager _deviceManager;
		private bool _saveEnabled;
		private List<EditFieldOptions> _editFieldOptionsList;

		public bool IsEnabled;

		public BaseEditFieldsListViewModel()
		{
			_deviceManager = DependencyContainer.Get<IDeviceManager>();
		}

		public bool HasRightCTA
		{
			get { return true; }
		}

		public bool SaveEnabled
		{
			get => _saveEnabled;
			set
			{
				this.SetProperty(ref _saveEnabled, value);
			}
		}

		public List<ValidatableTextFieldViewModel> TextFieldViewModels { get; set; }

		protected List<EditFieldOptions> EditOptionsList
		{
			get
			{
				return _editFieldOptionsList;
			}
			set
			{
				_editFieldOptionsList = value;
				// New fields are appended to whatever TextFieldViewModels already holds; the list
				// itself is created on first use.
				foreach (var editFieldOption in _editFieldOptionsList)
				{
					var validatableTextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
					{
						Placeholder = editFieldOption.HintText,
						ErrorMessage = editFieldOption.ErrorMessage,
						IsSecure = editFieldOption.IsSecure,
						IsEnabled = true,
						MaxEntryLength = -1,
						DefaultValue = editFieldOption.ExistingValue,
						TextFieldInputType = editFieldOption.InputType,
					})
					{
						// Hooking every field to DetermineTextChanged re-evaluates SaveEnabled
						// after each edit in any field.
						OnTextChanged = DetermineTextChanged
					};

					if (TextFieldViewModels == null)
					{
						TextFieldViewModels = new List<ValidatableTextFieldViewModel>();
					}

					TextFieldViewModels.Add(validatableTextFieldViewModel);
				}
			}
		}

		#region IModalViewModel

		public Action<List<int>> OnFailedValidation { get; set; }
		public Action OnSaveEnabled { get; set; }
		public Action OnSaveDisabled { get; set; }

		protected void FailValidation(List<int> failedTFVMsindices)
		{
			foreach (var failedTFVM in failedTFVMsindices)
			{
				// The same position selects both the field and its options, which relies on the
				// two lists sharing one order.
				var index = TextFieldViewModels[failedTFVM];
				if (_deviceManager.ClientType == ClientType.Android)
				{
					index.AccessibilityDescription = $"{EditOptionsList[failedTFVM].HintText}, {EditOptionsList[failedTFVM].ErrorMessage}";
				}

				index.ValidationFailMessage = EditOptionsList[failedTFVM].ErrorMessage;
				index.HasFailedValidation = true;
			}

			// Analytics receive the failed positions before OnFailedValidation is invoked with the
			// same list.
			TrackInvalidErrorAnalytics(failedTFVMsindices);

			OnFailedValidation?.Invoke(failedTFVMsindices);
		}

		public abstract void TrackInvalidErrorAnalytics(List<int> failedTFVMsindices);

		public virtual Task<bool> SaveValidate()
		{
			var validationList = new List<string>();
			var failedList = new List<int>();
			foreach (var validatableTextFieldViewModel in TextFieldViewModels)
			{
				var trimmedValue = validatableTextFieldViewModel.TextValue?.Trim();
				if (string.IsNullOrEmpty(trimmedValue))
				{
					// For example, with three fields where only the second is blank, failedList
					// ends up as [1].
					failedList.Add(TextFieldViewModels.IndexOf(validatableTextFieldViewModel));
					continue;
				}

				// Empty fields are skipped here, but the list is only used when nothing failed, so
				// it then holds exactly one value per field in field order.
				validationList.Add(trimmedValue);
			}

			if (failedList.Count != 0)
			{
				FailValidation(failedList);
				return Task.FromResult(false);
			}
			return Save(validationList);
		}

		public Task<bool> CloseValidate()
		{
			return Task.FromResult(true);
		}

		public Action OnSaveDismissed { get; set; }
		public Action OnCloseDismissed { get; set; }

		public abstract void TrackSaveSelected();

		public abstract void TrackCloseSelected();

		public abstract void TrackModalDismissed();
		#endregion IModalViewModel

		public abstract Task<bool> Save(List<string> newValues);

		public void DetermineTextChanged()
		{
			foreach (var validatableTextFieldViewModel in TextFieldViewModels)
			{
				// Every pass computes the same Any result; with no fields the loop body never runs
				// and SaveEnabled keeps its previous value.
				SaveEnabled = TextFieldViewModels.Any(c => c.IsTextValid);
			}

			// Exactly one of the two callbacks fires on each call, matching the current
			// SaveEnabled state.
			if (SaveEnabled)
			{
				OnSaveEnabled?.Invoke();
				return;
			}

			OnSaveDisabled?.Invoke();
		}
	}
}
