using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

using ReactiveUI;

using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// Generic picker over keyed items: validates each selection through an optional handler, then
    /// updates display and accessibility text and reports selections.
    /// </summary>
    public class DropDownViewModel<T> : BaseViewModel
    {
        private string _analyticEventTrackingID;
        private string _title;
        private int _selectedIndex;

        public DropDownViewModel(string title, int selectedIndex, List<DropDownItem<T>> items, string analyticEventTrackingID = null)
        {
            Title = title;
            // A null list becomes empty, so Items is never null after construction.
            Items = items ?? new List<DropDownItem<T>>();
            // Set before the subscription and before DropDownHandler can be assigned, so this
            // first value is never validated and never reported.
            SelectedIndex = selectedIndex;

            _analyticEventTrackingID = analyticEventTrackingID;

            // Skip(1) drops the current value replayed on subscribe, so only later changes reach
            // OnItemSelected, on the main thread.
            this.WhenAnyValue((vm) => vm.SelectedIndex)
                .Skip(1)
                .ObserveOn(RxApp.MainThreadScheduler)
                .InvokeCommand(ReactiveCommand.CreateFromTask<int>(OnItemSelected));

            // Visibility flags
            HasMultipleItems = Items != null && Items.Count > 1;
            // A single item counts as nothing to choose, so the picker is hidden.
            ShouldHideDropDown = Items == null || Items.Count <= 1;

            FormattedItems = Items.Select(item => item.Display).ToList();
            // An out-of-range starting index leaves the display null instead of throwing.
            SelectedDisplay = Items?.Count > SelectedIndex ? Items[SelectedIndex].Display : null;
            UpdateDropDownAccessibilityText();

            // Default hint is drop down.
            DropDownAccessibilityHint = LocalizedStrings.Accessibility_Hint_DropDown;
        }

        #region Properties
        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
                NotifyPropertyChanged(nameof(Title));
            }
        }

        public bool HasMultipleItems { get; set; }
        public bool ShouldHideDropDown { get; set; }

        public List<DropDownItem<T>> Items { get; private set; }
        public List<string> FormattedItems { get; set; }
        public IDropDownHandler<T> DropDownHandler { get; set; }
        public T SelectedKey { get; private set; }
        public string SelectedDisplay { get; set; }

        /// <summary>
        /// Drop Down accessibility text.
        /// </summary>
        public string DropDownAccessibilityText { get; set; }

        /// <summary>
        /// Drop Down accessibility hint.
        /// Will display actionable elements in a drop down. Example: dismiss, open.
        /// </summary>
        public string DropDownAccessibilityHint { get; set; }

        #endregion

        #region Delegates

        /// <summary>
        /// Sets a handler for modal's dimissed event. Will only be triggered when invalid picker selection is attempted.
        /// </summary>
        public Action OnDropDownErrorAlertModalDismissed { get; set; }

        /// <summary>
        /// Sets a handler for picker's click action.
        /// </summary>
        public Action OnViewValues { get; set; }

        /// <summary>
        /// Sets a handler for picker editing mode.
        /// </summary>
        public Action OnPickerEditing { get; set; }

        /// <summary>
        /// Sets a handler for picker dismissal.
        /// </summary>
        public Action OnPickerDismiss { get; set; }

        /// <summary>
        /// Dismisses drop down if open.
        /// </summary>
        public Action OnDismissDropDown { get; set; }

        /// <summary>
        /// Sets an action for when place holder text should update.
        /// </summary>
        public Action OnUpdatePlaceHolderText { get; set; }

        #endregion

        #region Methods

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Values below zero are ignored; a value equal to Count still passes this check.
                if (Items == null || value < 0 || Items.Count < value)
                    return;

                // With no handler every selection is accepted; a rejected one leaves the index,
                // key and display unchanged.
                var isValidItem = DropDownHandler?.ValidateSelection(Items[value].Key) ?? true;
                if (isValidItem)
                {
                    SelectedKey = Items?.Count > value ? Items[value].Key : default(T);
                    SetProperty(ref _selectedIndex, value);
                    SelectedDisplay = Items?.Count > SelectedIndex ? Items[SelectedIndex].Display : null;

                    NotifyPropertyChanged(nameof(SelectedDisplay));
                    NotifyPropertyChanged(nameof(DropDownAccessibilityText));
                    UpdateDropDownAccessibilityText();
                }

                // Runs whether or not the selection was accepted.
                OnUpdatePlaceHolderText?.Invoke();
            }
        }

        #endregion

        #region Event Handlers

        private async Task OnItemSelected(int index)
        {
            // Guards against an index at or past the end before Items is read.
            if (index >= Items.Count)
            {
                return;
            }

            // Track dropdown health
            if (_analyticEventTrackingID != null)
            {
                // Track selected element when assigned tracking id
                var recordVariables = new Dictionary<string, object>()
                    {
                        {AnalyticsConstants.Variables.RecordLog.ElementName, SelectedDisplay }
                    };
                AnalyticsManager?.Track(_analyticEventTrackingID, recordVariables);
            }

            if (DropDownHandler != null)
            {
                await DropDownHandler.OnItemSelected(Items[index].Key);
            }
        }

        ///<summary>
        ///Updates accessibility text based on selected display value.
        ///</summary>
        private void UpdateDropDownAccessibilityText()
        {
            // Without a title the label is just the selected display, which may be null.
            DropDownAccessibilityText = Title.IsNullOrEmpty() ? SelectedDisplay : $"{Title} {SelectedDisplay}";
            NotifyPropertyChanged(nameof(DropDownAccessibilityText));
        }

        #endregion
    }
}
