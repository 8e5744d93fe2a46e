/*
 * Shows the global services screen: fixed localized texts, a support number read once from
 * configuration, and two actions. Calling tracks a click and dials the raw number through the
 * dialer handler given to NewInstance. Searching tracks a click and hands off to
 * OnSearchCountries.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ReactiveUI;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Reactive;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class GlobalServicesViewModel : ScreenViewModel
    {
        private readonly string _servicesPhoneNumber;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.GlobalServices.PageView;
        protected override bool HasOnlyPreloadedData => true;

        public static GlobalServicesViewModel NewInstance(IDialerHandler dialerHandler)
        {
            var vm = DependencyContainer.Get<GlobalServicesViewModel>();
            // The dialer is set only here. A view model built without it tracks the call click but
            // dials nothing.
            vm.DialerHandler = dialerHandler;
            return vm;
        }

        public GlobalServicesViewModel(IConfigurationManager configurationManager, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            // Read once at construction, so later configuration changes do not reach an existing
            // screen.
            _servicesPhoneNumber = configurationManager.SupportPhoneNumber;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
            ScreenTitle = LocalizedStrings.AccountLine_GlobalServices;
        }

        public string IllustrationImageName => "global_services_illustration";
        public string ConnectWithoutBordersText => LocalizedStrings.GlobalServices_ConnectWithoutBorders;
        public string StayConnectedOverviewText => LocalizedStrings.GlobalServices_StayConnectedOverview;
        public string SearchCountriesText => LocalizedStrings.GlobalServices_SearchCountries;
        public string TravelOutsideText => LocalizedStrings.GlobalServices_TravelOutside;
        public string TravelOutsideOverviewText => LocalizedStrings.GlobalServices_TravelOutsideOverview;

        /// <summary>
        /// Formatted on every read for display, while CallServices dials the unformatted value.
        /// </summary>
        public string GlobalServicesPhoneNumber => _phoneNumberFormatProvider.Format(_servicesPhoneNumber, false);

        public ReactiveCommand<Unit, Unit> CallServiceCommand => ReactiveCommand.Create(CallServices);
        public ReactiveCommand<Unit, Unit> SearchCountriesCommand => ReactiveCommand.Create(SearchCountry);

        public Action OnSearchCountries { get; set; }

        private void CallServices()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.GlobalServices.ClickGlobalServicesPhoneNumberAction);
            // The raw number is wrapped in a tel: URI; for example, a configured 5551234 becomes
            // tel:5551234.
            DialerHandler?.OnDial($"tel:{_servicesPhoneNumber}");
        }

        private void SearchCountry()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.GlobalServices.SearchCountriesButtonAction);
            OnSearchCountries?.Invoke();
        }
    }
}
