/*
 * Drives a screen that shows a phone line's usage records in up to three tabs (calls, texts,
 * data), each with its own paged datasource and plan-type drop-down. NewInstance builds the tabs
 * from the line's usage totals and wires everything in a fixed order, and Start does the first
 * load. Switching tabs or choosing a plan type goes through RefreshCurrentDatasource, which either
 * reuses rows already loaded or calls the usage service from offset zero. Results are stored per
 * activity type in a details cache, and each datasource is redrawn through OnDatasourceRefresh
 * only while its tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// Screen view model that also handles the plan-type drop-downs itself, so every drop-down
    /// selection comes back through OnItemSelected for whichever tab is selected at that moment.
    /// </summary>
    public class RecordLogViewModel : ScreenViewModel, IDropDownHandler<RecordLogPlanType>
    {
        /// <summary>
        /// Page size sent to the usage service with each request, together with the record offset.
        /// </summary>
        private const int PaginationChunkSize = 20;

        private readonly IUsageService _usageService;

        private IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        /// <summary>
        /// Cache of the latest details view model for each activity type, filled by
        /// CreateLineDetailsViewModels and read back when a tab is revisited without reloading; it
        /// is created on first use.
        /// </summary>
        private Dictionary<RecordLogActivityType, RecordLogLineDetailsViewModel> _LineDetailsViewModels;
        private RecordLogLineInformation _lineInformation;
        private int _selectedActivityTypeIndex;
        private RecordLogLineDetailsViewModel _recordLogDetailsViewModel;

        /// <summary>
        /// The steps must run in this order. Segments must exist before the index lookup, and the
        /// datasources must exist before the drop-downs, because CreateDropDownViewModels writes
        /// each drop-down's selected key into its datasource. The change handler comes last, so
        /// setting the first index here does not trigger a load. activityType must be one of the
        /// segments built from the line's totals, otherwise IndexOf yields -1.
        /// </summary>
        public static RecordLogViewModel NewInstance(RecordLogLineInformation lineInformation, RecordLogActivityType activityType,
                                                     RecordLogPlanType planType = RecordLogPlanType.All, bool needsFlatmap = true)
        {
            var vm = DependencyContainer.Get<RecordLogViewModel>();
            // The title is the line number as formatted by the injected provider, which is why the
            // instance comes from the container before any field is used.
            vm.ScreenTitle = vm._phoneNumberFormatProvider.Format(lineInformation.LineNumber);
            vm.LineInformation = lineInformation;
            vm.SetupSegmentsBasedOnRecordLogActivtyTypeUsageTotals(lineInformation);
            vm.SelectedActivityTypeIndex = vm.Segments.IndexOf(activityType);
            vm.CreateRecordLogDatasources(needsFlatmap);
            vm.CreateDropDownViewModels(planType);
            vm.SetupActivityTypeIndexChangeHandler();

            return vm;
        }

#region Properties

        public List<RecordLogActivityType> Segments { get; private set; } = new List<RecordLogActivityType>();

        public RecordLogViewModel(IUsageService usageService, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _usageService = usageService;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        /// <summary>
        /// The first load happens here, not in NewInstance: RefreshCurrentDatasource finds the
        /// selected tab empty and loads offset 0.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();

            await RefreshCurrentDatasource();
        }

        public override void TrackScreenInitialization()
        {
            // At initialization the page is reported as not yet rendered, tagged with the selected
            // tab's filter name.
            var params_ = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
                { AnalyticsConstants.Variables.SignIn.PageViewAdditionalInfo, DetermineCurrentAppliedFilter() }
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, params_);
        }

        /// <summary>
        /// The caller's dictionary is filled in place; because Dictionary.Add is used, passing one
        /// that already holds either of these keys throws ArgumentException.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            values = values ?? new Dictionary<string, object>();
            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
            values.Add(AnalyticsConstants.Variables.SignIn.PageViewAdditionalInfo, DetermineCurrentAppliedFilter());
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.RecordLog.PageView;

        public Action<RecordLogDatasource> OnDatasourceRefresh { get; set; }

        public Action OnPickerEditingAction { get; set; }

        public Action OnPickerDismissAction { get; set; }

        public RecordLogDatasource TextLogDatasource { get; private set; }

        public RecordLogDatasource VoiceLogDatasource { get; private set; }

        public RecordLogDatasource InternationalRoamingDataLogDatasource { get; private set; }

        public DropDownViewModel<RecordLogPlanType> CallsDropDownViewModel { get; private set; }

        public DropDownViewModel<RecordLogPlanType> TextsDropDownViewModel { get; private set; }

        public DropDownViewModel<RecordLogPlanType> DataDropDownViewModel { get; private set; }

        /// <summary>
        /// Setting the line also raises a change for HasMultipleActivityTypes, because that value
        /// is computed from the line and has no field of its own.
        /// </summary>
        RecordLogLineInformation LineInformation
        {
            get => _lineInformation;
            set
            {
                _lineInformation = value;
                NotifyPropertyChanged(nameof(HasMultipleActivityTypes));
            }
        }

        /// <summary>
        /// The new index is stored first, then the calls and texts drop-downs are told to close.
        /// The data drop-down is not included.
        /// </summary>
        public int SelectedActivityTypeIndex
        {
            get => _selectedActivityTypeIndex;
            set
            {
                base.SetProperty(ref _selectedActivityTypeIndex, value);
                CallsDropDownViewModel?.OnDismissDropDown?.Invoke();
                TextsDropDownViewModel?.OnDismissDropDown?.Invoke();
            }
        }

        public RecordLogLineDetailsViewModel RecordLogDetailsViewModel
        {
            get => _recordLogDetailsViewModel;
            set => SetProperty(ref _recordLogDetailsViewModel, value);
        }

        /// <summary>
        /// Segments is ordered Voice, Text, Data, keeping only the types the line has, so the same
        /// index can mean different types on different lines.
        /// </summary>
        RecordLogActivityType SelectedRecordLogActivityType => Segments[SelectedActivityTypeIndex];

        public bool HasMultipleActivityTypes => UsageTotalsUtil.HasMultipleActivityTypes(_lineInformation);

        /// <summary>
        /// Data maps to the international-roaming datasource; any other value yields null.
        /// </summary>
        RecordLogDatasource CurrentRecordLogDatasource
        {
            get
            {
                switch (SelectedRecordLogActivityType)
                {
                    case RecordLogActivityType.Voice:
                        return VoiceLogDatasource;
                    case RecordLogActivityType.Text:
                        return TextLogDatasource;
                    case RecordLogActivityType.Data:
                        return InternationalRoamingDataLogDatasource;
                    default:
                        return null;
                }
            }
        }



        DropDownViewModel<RecordLogPlanType> CurrentDropDownViewModel
        {
            get
            {
                switch (SelectedRecordLogActivityType)
                {
                    case RecordLogActivityType.Voice:
                        return CallsDropDownViewModel;
                    case RecordLogActivityType.Text:
                        return TextsDropDownViewModel;
                    case RecordLogActivityType.Data:
                        return DataDropDownViewModel;
                    default:
                        return null;
                }
            }
        }

#endregion

#region Private

        /// <summary>
        /// Skip(1) drops the current value that WhenAnyValue emits when it subscribes, so only
        /// later tab changes are handled. Each change is handled on the main thread: it is tracked
        /// for the newly selected tab and then that tab is refreshed.
        /// </summary>
        private void SetupActivityTypeIndexChangeHandler()
        {
            this.WhenAnyValue(vm => vm.SelectedActivityTypeIndex).Skip(1).ObserveOn(RxApp.MainThreadScheduler)
                .InvokeCommand(ReactiveCommand.CreateFromTask<int>(async index =>
                {
                    HandleSegmentedButtonSelectionChangedEventTracking();
                    await RefreshCurrentDatasource();
                }));
        }

        /// <summary>
        /// Used both for the first page (offset 0) and as every datasource's pagination action.
        /// Because the tab is read when the action runs, a page request is served for whichever tab
        /// is selected then. The last argument tells HandleLoadData whether this is the first page.
        /// </summary>
        async Task LoadCurrentRecordLogDatasource(int recordOffset)
        {
            UsageDetails usageDetails = null;

            // Activity type, datasource and drop-down are read when the load runs, not when it was
            // requested. The results go to that tab's datasource even if the tab changes while the
            // call is out; only a tab that is still selected is redrawn.
            async Task action()
            {
                var activityType = SelectedRecordLogActivityType;
                var datasource = CurrentRecordLogDatasource;
                var dropDownViewModel = CurrentDropDownViewModel;
                var planType = dropDownViewModel.SelectedKey;
                usageDetails = await _usageService.GetUsageDetails(_lineInformation.LineId, activityType, planType, PaginationChunkSize, recordOffset, _lineInformation.CycleOffset);
                CreateLineDetailsViewModels(usageDetails, activityType, dropDownViewModel);
                datasource.Update(usageDetails);
                if (activityType == SelectedRecordLogActivityType)
                {
                    OnDatasourceRefresh?.Invoke(datasource);
                }
            }

            // Evaluated after the action has run, so it sees the loaded details; if none were
            // assigned it passes null.
            Dictionary<string, object> generateSuccessAnalyticsValues() => CreateUsageDetailsAnalyticsData(usageDetails);

            await HandleLoadData(action, generateSuccessAnalyticsValues, recordOffset == 0);
        }

        /// <summary>
        /// Loaded rows are reused unless the plan type has just changed. For example, going from
        /// Voice to Text and back to Voice reuses Voice's rows and its cached details view model
        /// without calling the service. An empty datasource or a plan-type change reloads from
        /// offset 0.
        /// </summary>
        async Task RefreshCurrentDatasource(bool planTypeChanged = false)
        {
            if ((CurrentRecordLogDatasource.CellModelGroupCount > 0 || CurrentRecordLogDatasource.CellViewModelCount > 0) && !planTypeChanged)
            {
                RecordLogDetailsViewModel = _LineDetailsViewModels[SelectedRecordLogActivityType];
                OnDatasourceRefresh?.Invoke(CurrentRecordLogDatasource);
            }
            else
            {
                await LoadCurrentRecordLogDatasource(0);
            }
        }

        /// <summary>
        /// Only the cycle start and end dates go to analytics; a null details object gives null
        /// instead of an empty dictionary.
        /// </summary>
        private Dictionary<string, object> CreateUsageDetailsAnalyticsData(UsageDetails usageDetails)
        {
            if (usageDetails == null)
            {
                return null;
            }

            return new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RecordLog.StartDate, usageDetails.CycleStartDate },
                { AnalyticsConstants.Variables.RecordLog.EndDate, usageDetails.CycleEndDate }
            };
        }

        void CreateLineDetailsViewModels(UsageDetails usageDetails, RecordLogActivityType activityType, DropDownViewModel<RecordLogPlanType> dropDownViewModel)
        {
            // Built against the drop-down of the tab the load was made for.
            var recordLogDetailsViewModel = new RecordLogLineDetailsViewModel(usageDetails, _lineInformation, activityType, dropDownViewModel);
            // The cache is created lazily, so it stays null until the first load completes.
            if (_LineDetailsViewModels == null)
            {
                _LineDetailsViewModels = new Dictionary<RecordLogActivityType, RecordLogLineDetailsViewModel>();
            }

            // The entry for this activity type is always replaced. The bound
            // RecordLogDetailsViewModel changes only if the user is still on that tab, so a late
            // response cannot replace what another tab is showing.
            _LineDetailsViewModels[activityType] = recordLogDetailsViewModel;
            if (activityType == SelectedRecordLogActivityType)
            {
                RecordLogDetailsViewModel = recordLogDetailsViewModel;
            }
        }

        /// <summary>
        /// All three datasources share one pagination method, which resolves the target tab when it
        /// runs rather than remembering its own type.
        /// </summary>
        void CreateRecordLogDatasources(bool needsFlatmap)
        {
            VoiceLogDatasource = new RecordLogDatasource(RecordLogActivityType.Voice, needsFlatmap)
            {
                PaginationAction = LoadCurrentRecordLogDatasource
            };

            TextLogDatasource = new RecordLogDatasource(RecordLogActivityType.Text, needsFlatmap)
            {
                PaginationAction = LoadCurrentRecordLogDatasource
            };

            InternationalRoamingDataLogDatasource = new RecordLogDatasource(RecordLogActivityType.Data, needsFlatmap)
            {
                PaginationAction = LoadCurrentRecordLogDatasource
            };
        }

        /// <summary>
        /// Each tab's choices are filtered from the line's usage totals. The requested planType is
        /// turned into an index within each filtered list, so one starting plan type can select a
        /// different position in each drop-down.
        /// </summary>
        private void CreateDropDownViewModels(RecordLogPlanType planType)
        {
            var callPlanTypes = RecordLogUtil.GetFilterableCallRecordLogPlanTypes(_lineInformation.ServiceUsageTotals);
            var callPlanTypeIndex = RecordLogUtil.GetSelectedPlanTypeIndex(callPlanTypes, planType);
            var callDropDownItems = CreateDropDownItems(RecordLogActivityType.Voice, callPlanTypes);
            CallsDropDownViewModel = new DropDownViewModel<RecordLogPlanType>(LocalizedStrings.RecordLog_ChooseType, callPlanTypeIndex, callDropDownItems, AnalyticsConstants.EventNames.RecordLog.SelectBillsCallsTextDataChooseTypeAction)
            {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss
            };

            var textPlanTypes = RecordLogUtil.GetFilterableTextRecordLogPlanTypes(_lineInformation.ServiceUsageTotals);
            var textPlanTypeIndex = RecordLogUtil.GetSelectedPlanTypeIndex(textPlanTypes, planType);
            var textDropDownItems = CreateDropDownItems(RecordLogActivityType.Text, textPlanTypes);
            TextsDropDownViewModel = new DropDownViewModel<RecordLogPlanType>(LocalizedStrings.RecordLog_ChooseType, textPlanTypeIndex, textDropDownItems, AnalyticsConstants.EventNames.RecordLog.SelectBillsCallsTextDataChooseTypeAction)
            {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss
            };

            var dataPlanTypes = RecordLogUtil.GetFilterableDataRecordLogPlanTypes(_lineInformation.ServiceUsageTotals);
            var dataPlanTypeIndex = RecordLogUtil.GetSelectedPlanTypeIndex(dataPlanTypes, planType);
            var dataDropDownItems = CreateDropDownItems(RecordLogActivityType.Data, dataPlanTypes);
            // The data drop-down gets no picker editing or dismiss callbacks, so opening or
            // closing it does not reach OnPickerEditingAction or OnPickerDismissAction.
            DataDropDownViewModel = new DropDownViewModel<RecordLogPlanType>(LocalizedStrings.RecordLog_ChooseType, dataPlanTypeIndex, dataDropDownItems, AnalyticsConstants.EventNames.RecordLog.SelectBillsCallsTextDataChooseTypeAction)
            {
                DropDownHandler = this
            };

            // Each datasource starts with the key its drop-down selected, which may differ from
            // the requested planType when that type is not offered for the tab.
            VoiceLogDatasource.PlanType = CallsDropDownViewModel.SelectedKey;
            TextLogDatasource.PlanType = TextsDropDownViewModel.SelectedKey;
            InternationalRoamingDataLogDatasource.PlanType = DataDropDownViewModel.SelectedKey;
        }

        void OnPickerEditing()
        {
            OnPickerEditingAction?.Invoke();
        }

        void OnPickerDismiss()
        {
            OnPickerDismissAction?.Invoke();
        }

        /// <summary>
        /// Items keep the source order of planTypes; the label for each depends on both the
        /// activity type and the plan type.
        /// </summary>
        private List<DropDownItem<RecordLogPlanType>> CreateDropDownItems(RecordLogActivityType activityType, List<RecordLogPlanType> planTypes)
        {
            var output = new List<DropDownItem<RecordLogPlanType>>();
            foreach (var planType in planTypes)
            {
                var planTypeString = RecordLogUtil.DetermineRecordLogPlanTypeDisplay(activityType, planType);
                output.Add(new DropDownItem<RecordLogPlanType>(planType, planTypeString));
            }

            return output;
        }

        /// <summary>
        /// Voice, Text and Data are added in that fixed order. For example, a line with voice and
        /// data but no texts gets [Voice, Data], where index 1 means Data.
        /// </summary>
        private void SetupSegmentsBasedOnRecordLogActivtyTypeUsageTotals(RecordLogLineInformation lineInformation)
        {
            var hasVoice = lineInformation.HasVoiceActivityType();
            var hasTexts = lineInformation.HasTextsActivityType();
            var hasData = lineInformation.HasDataActivityType();

            var segments = new List<RecordLogActivityType>();

            if (hasVoice)
            {
                segments.Add(RecordLogActivityType.Voice);
            }

            if (hasTexts)
            {
                segments.Add(RecordLogActivityType.Text);
            }

            if (hasData)
            {
                segments.Add(RecordLogActivityType.Data);
            }

            if (Segments == segments)
            {
                return;
            }

            Segments?.Clear();
            Segments = segments;
        }
        #region IDropDownHandler

        /// <summary>
        /// The selected tab's datasource is cleared and given the new key before the refresh.
        /// Passing true skips the cached-rows check, so the service is called from offset 0 even if
        /// rows existed.
        /// </summary>
        public async Task OnItemSelected(RecordLogPlanType key)
        {
            CurrentRecordLogDatasource.Reset();
            CurrentRecordLogDatasource.PlanType = key;
            await RefreshCurrentDatasource(true);
        }

        /// <summary>
        /// Every plan type is accepted.
        /// </summary>
        public bool ValidateSelection(RecordLogPlanType key)
        {
            return true;
        }
        #endregion

#endregion

#region Analytics
        /// <summary>
        /// Runs after the index has changed, so it reports the tab just selected. A type outside
        /// the three cases sends the event with null values.
        /// </summary>
        private void HandleSegmentedButtonSelectionChangedEventTracking()
        {
            Dictionary<string, object> values = null;
            switch (SelectedRecordLogActivityType)
            {
                case RecordLogActivityType.Voice:
                    values = new Dictionary<string, object> { { AnalyticsConstants.Variables.Common.CurrPageElemStrValue, AnalyticsConstants.Values.RecordLog.Calls } };
                    break;
                case RecordLogActivityType.Text:
                    values = new Dictionary<string, object> { { AnalyticsConstants.Variables.Common.CurrPageElemStrValue, AnalyticsConstants.Values.RecordLog.Texts } };
                    break;
                case RecordLogActivityType.Data:
                    values = new Dictionary<string, object> { { AnalyticsConstants.Variables.Common.CurrPageElemStrValue, AnalyticsConstants.Values.RecordLog.Data } };
                    break;
            }
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.RecordLog.SelectBillCallsTextsDataNavPagePrimaryAction, values);
        }

        /// <summary>
        /// Used for page-view tracking and falls back to the calls value for any type that is not
        /// listed.
        /// </summary>
        private string DetermineCurrentAppliedFilter()
        {
            switch (SelectedRecordLogActivityType)
            {
                case RecordLogActivityType.Voice:
                    return AnalyticsConstants.Values.RecordLog.Calls;
                case RecordLogActivityType.Text:
                    return AnalyticsConstants.Values.RecordLog.Texts;
                case RecordLogActivityType.Data:
                    return AnalyticsConstants.Values.RecordLog.Data;
            }
            return AnalyticsConstants.Values.RecordLog.Calls;
        }
    }
#endregion
}
