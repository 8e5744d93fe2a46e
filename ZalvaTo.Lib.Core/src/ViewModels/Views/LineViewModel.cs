/*
 * Presents one account line with its name, formatted number, data usage, activation status and a
 * nickname-edit action. NewInstance takes an instance from the dependency container, attaches the
 * parent disposables and runs Initialize with the summary. It then fills the latency message, the
 * edit texts and the flags. Editing the nickname is handed to the view: OnEditNickname records an
 * analytics event and invokes OnDisplayEditNickname with field options and the line id.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    using Constants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants.EventNames;
    public class LineViewModel : BaseViewModel
    {
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        public static LineViewModel NewInstance(System.Reactive.Disposables.CompositeDisposable parentDisposables, AccountLineSummary accountLineSummary, 
            bool showLatencyView, LineStatusType activationStatus, bool isWatchLine = false)
        {
            var viewModel = DependencyContainer.Get<LineViewModel>();
            viewModel.InheritedParentDisposables = parentDisposables;

            // Initialize must run before IsStatusTextEmpty is computed, because IsStatusTextEmpty
            // reads the StatusText that Initialize sets.
            viewModel.Initialize(accountLineSummary, activationStatus);
            viewModel.ShowLatencyView = showLatencyView;

            viewModel.LatencyMessageViewModel = new LatencyMessageViewModel(LocalizedStrings.LatencyMessage_Nickname);
            viewModel.EditNameText = LocalizedStrings.NavTitle_EditNickname;
            viewModel.EditNicknameAccessibilityLabel = LocalizedStrings.NavTitle_EditNickname;

            viewModel.IsStatusTextEmpty = string.IsNullOrEmpty(viewModel.StatusText);
            // Set last; within this class it only chooses which analytics event OnEditNickname
            // records.
            viewModel.IsWatchLine = isWatchLine;

            return viewModel;
        }

        public LineViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        /// <summary>
        /// The status text comes from the activationStatus argument, not from the summary. The
        /// accessibility label joins name, number and status with spaces, so an empty status leaves
        /// a trailing space.
        /// </summary>
        void Initialize(AccountLineSummary accountLineSummary, LineStatusType activationStatus)
        {
            Name = accountLineSummary.LineName;
            // The raw line number is formatted for display; LineId keeps the identifier used later
            // for editing.
            Number = _phoneNumberFormatProvider.Format(accountLineSummary.LineNumber, false);
            LineId = accountLineSummary.LineId;

            // The nested usage view model receives the summary's data total and current plan name.
            UsageSoFarViewModel = UsageSoFarViewModel.NewInstance(accountLineSummary.DataTotal, accountLineSummary.CurrentPlanName);
            StatusText = ActivationStatusUtil.LineStatusText(activationStatus, null);

            LineNameContactInfoAccessibilityLabel = $"{Name} {Number} {StatusText}";
        }

        bool _showLatencyView;
        /// <summary>
        /// Properties stored through SetProperty can change after creation. The auto-properties
        /// with private setters are fixed once NewInstance returns.
        /// </summary>
        public bool ShowLatencyView
        {
            get
            {
                return _showLatencyView;
            }
            set
            {
                SetProperty(ref _showLatencyView, value);
            }
        }

        public string Name
        {
            get;
            private set;
        }

        public string Number
        {
            get;
            private set;
        }

        public string LineId
        {
            get;
            private set;
        }

        public UsageSoFarViewModel UsageSoFarViewModel
        {
            get;
            private set;
        }

        LatencyMessageViewModel _latencyMessageViewModel;
        public LatencyMessageViewModel LatencyMessageViewModel
        {
            get
            {
                return _latencyMessageViewModel;
            }
            set
            {
                SetProperty(ref _latencyMessageViewModel, value);
            }
        }

        bool _isWatchLine;
        public bool IsWatchLine
        {
            get
            {
                return _isWatchLine;
            }
            set
            {
                SetProperty(ref _isWatchLine, value);
            }
        }

        /// <summary>
        /// The getter creates a new command on every read, so two reads return different instances.
        /// </summary>
        public ReactiveCommand<Unit, Unit> EditNickNameCommand
        {
            get { return ReactiveUI.ReactiveCommand.Create(OnEditNickname); }
        }

        public Action<EditFieldOptions, string> OnDisplayEditNickname { get; set; }

        public Action OnCloseEditNickName { get; set; }

        public Action OnSavedNickName { get; set; }

        public TextColorType StatusTextColor
        {
            get;
            private set;
        }

        public string StatusText
        {
            get;
            private set;
        }

        public string EditNameText
        {
            get;
            private set;
        }

        public string EditNicknameAccessibilityLabel
        {
            get;
            private set;
        }

        public bool IsStatusTextEmpty
        {
            get;
            private set;
        }

        public string LineNameContactInfoAccessibilityLabel
        {
            get;
            private set;
        }

        /// <summary>
        /// The current Name pre-fills the edit field. The line id travels with the options so the
        /// handler knows which line to rename.
        /// </summary>
        public void OnEditNickname()
        {
            // The event recorded depends on IsWatchLine: a watch line records the watch-name
            // action, any other line records the line-name action.
            AnalyticsManager?.Track(IsWatchLine ? Constants.Activity.EditWatchNameAction : Constants.Activity.EditLineNameAction);

            var editFieldOptions = new EditFieldOptions(LocalizedStrings.NavTitle_EditNickname, LocalizedStrings.Activity_DeviceNickname, Name,
                    LocalizedStrings.Activity_PleaseEnterANickname, false, TextFieldInputType.PlainText);

            OnDisplayEditNickname?.Invoke(editFieldOptions, this.LineId);
        }
    }
}
