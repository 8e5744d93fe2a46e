/*
 * Shows one line's usage charges for a billing cycle, grouped by country, with a header and a
 * total. NewInstance resolves the view model from the container, titles the screen with the
 * formatted line number and stores the line, charge and flat-map flag. Start relies on those
 * stored values. It runs the base start, then LoadData fetches the usage summary, builds the
 * header and payment-balance child view models, and hands a new datasource to OnDatasourceRefresh.
 * The charge type decides both the requested plan type and the page-view analytics id.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ChargesListViewModel : ScreenViewModel
    {
        readonly IUsageService _usageService;

        bool _requiresFlatMap;

        List<SummaryDataByCountry> _usageDetailsSummary;
        MonthlyCharge _monthlyCharge;

        IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        RecordLogLineInformation _lineInformation;

        ChargesListHeaderViewModel _chargesListHeaderViewModel;
        public ChargesListHeaderViewModel ChargesListHeaderViewModel
        {
            get { return _chargesListHeaderViewModel; }
            set { SetProperty(ref _chargesListHeaderViewModel, value); }
        }

        PaymentBalanceViewModel _paymentBalanceViewModel;
        public PaymentBalanceViewModel PaymentBalanceViewModel
        {
            get { return _paymentBalanceViewModel; }
            set { SetProperty(ref _paymentBalanceViewModel, value); }
        }

        public static ChargesListViewModel NewInstance(RecordLogLineInformation lineInformation, MonthlyCharge monthlyCharge, bool requiresFlatMap)
        {
            var viewModel = DependencyContainer.Get<ChargesListViewModel>();
            // The format provider is already set at this point, because the container ran the
            // constructor.
            viewModel.ScreenTitle = viewModel._phoneNumberFormatProvider.Format(lineInformation.LineNumber);
            viewModel._requiresFlatMap = requiresFlatMap;
            viewModel._lineInformation = lineInformation;
            viewModel._monthlyCharge = monthlyCharge;
            return viewModel;
        }

        /// <summary>
        /// Evaluated on every read, so it reflects whatever monthly charge is set at that moment.
        /// </summary>
        protected override string InitializedAnalyticsId { get { return GetAnalyticsId(); } }

        public ChargesListViewModel(IUsageService usageService, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _usageService = usageService;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        public override async Task Start()
        {
            await base.Start();

            await LoadData();
        }

        async Task LoadData()
        {
            // All loading work sits in one delegate that is handed to HandleLoadData together with
            // the analytics data factory.
            Func<Task> loadAction = async () =>
            {
                _usageDetailsSummary = await _usageService.GetUsageDetailsSummary(_lineInformation.LineId, GetUsageLogPlanType(), _lineInformation.CycleOffset);

                // Child view models are built only after the summary arrives. The header gets
                // OnShowRecordLogs as it stands at this point, so that callback has to be assigned
                // before Start.
                ChargesListHeaderViewModel = new ChargesListHeaderViewModel(_lineInformation, _monthlyCharge, OnShowRecordLogs);
                PaymentBalanceViewModel = new PaymentBalanceViewModel(
                    amount: GetTotalCount());

                var datasource = new UsageSummaryDetailsDatasource(_usageDetailsSummary, _requiresFlatMap, GetUsageLogPlanType());
                OnDatasourceRefresh?.Invoke(datasource);
            };

            await HandleLoadData(loadAction, CreateRenderedAnalyticsData);
        }

        public Action<UsageSummaryDetailsDatasource> OnDatasourceRefresh { get; set; }
        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; set; }

        /// <summary>
        /// Sums TotalCost over every country's summary rows, converting each one to decimal. For
        /// example, rows of 1.50 and 2.25 in one country and 0.25 in another give 4.00. It reads
        /// _usageDetailsSummary, which is set only inside the load action.
        /// </summary>
        public decimal GetTotalCount()
        {
            var totalCost = default(decimal);
            foreach (var summary in _usageDetailsSummary)
            {
                foreach (var data in summary.SummaryData)
                {
                    totalCost += (decimal)data.TotalCost;
                }
            }
            return totalCost;
        }

        private UsagePlanType GetUsageLogPlanType()
        {
            // ILD and ROAMING map to the international plan types, and every other charge type is
            // treated as domestic. The same result feeds both the service request and the
            // datasource.
            switch (_monthlyCharge.ChargeType)
            {
                case ChargeType.ILD:
                    return UsagePlanType.InternationalLongDistance;
                case ChargeType.ROAMING:
                    return UsagePlanType.InternationalRoaming;
                default:
                    return UsagePlanType.Domestic;
            };
        }

        private string GetAnalyticsId()
        {
            // Uses a null-conditional on the charge, so a missing charge or any type other than
            // ILD and ROAMING yields an empty id.
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    return AnalyticsConstants.EventNames.ChargesList.ILDPageView;
                case ChargeType.ROAMING:
                    return AnalyticsConstants.EventNames.ChargesList.IRPageView;
            }

            return string.Empty;
        }

        private Dictionary<string, object> CreateRenderedAnalyticsData()
        {
            // The line's cycle start and end dates are the data attached to the rendered event.
            return new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Billing.StartDate, _lineInformation.CycleStartDate},
                { AnalyticsConstants.Variables.Billing.EndDate, _lineInformation.CycleEndDate }
            };
        }
    }
}
