/*
 * Shows international rates for one country. NewInstance stores the country id, and Start then
 * loads the rates through HandleLoadData. The first search result supplies the screen title and
 * image. It also feeds two detail view models that differ only in their boolean argument.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class InternationalRatesViewModel : ScreenViewModel
    {
        string _countryId;

        readonly IInternationalRatesService _internationalRatesService;
        IList<InternationalRates> _internationalRates;

        InternationalRates _countryRates;

        string _imageUrl;

        InternationalRatesDetailsViewModel _ildRatesDetailsViewModel;
        InternationalRatesDetailsViewModel _iRoamRatesDetailsViewModel;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.RoamingRatesSingleCountryPage.ActiveRatesCountry;

        /// <summary>
        /// Use this factory so _countryId is set before Start runs the search.
        /// </summary>
        public static InternationalRatesViewModel NewInstance(string countryId)
        {
            InternationalRatesViewModel model = DependencyContainer.Get<InternationalRatesViewModel>();
            model._countryId = countryId;
            return model;
        }

        public string RatesChangeDisclaimerText = LocalizedStrings.InternationalRates_RatesChangeDisclaimer;

        public InternationalRatesViewModel(IInternationalRatesService internationalRatesService, IImageManager imageManager)
        {
            _internationalRatesService = internationalRatesService;
            ImageManager = imageManager;
        }

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        async Task LoadData()
        {
            // Runs inside HandleLoadData. Only the first search result is used, and any further
            // matches are ignored.
            async Task RetrieveData()
            {
                _internationalRates = await _internationalRatesService.SearchInternationalRates(_countryId);

                _countryRates = _internationalRates.FirstOrDefault();
                ScreenTitle = _countryRates.CountryName;
                ImageUrl = _countryRates?.CountryImageUrl;

                SetupIldRatesDetailsViewModel();
                SetupIRoamRatesDetailsViewModel();
            }

            await HandleLoadData(RetrieveData);
        }

        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                // Besides SetProperty, the setter also raises a change notification for ImageUrl
                // directly.
                SetProperty(ref _imageUrl, value);
                NotifyPropertyChanged(nameof(ImageUrl));
            }
        }

        public IImageManager ImageManager { get; private set; }

        void SetupIldRatesDetailsViewModel()
        {
            // Passes true for this view model, while the roaming one below passes false; both use
            // the same country rates.
            IldRatesDetailsViewModel = new InternationalRatesDetailsViewModel(true, _countryRates);
        }

        void SetupIRoamRatesDetailsViewModel()
        {
            IRoamRatesDetailsViewModel = new InternationalRatesDetailsViewModel(false, _countryRates);
        }

        public InternationalRatesDetailsViewModel IldRatesDetailsViewModel
        {
            get => _ildRatesDetailsViewModel;
            set => SetProperty(ref _ildRatesDetailsViewModel, value);
        }

        public InternationalRatesDetailsViewModel IRoamRatesDetailsViewModel
        {
            get => _iRoamRatesDetailsViewModel;
            set => SetProperty(ref _iRoamRatesDetailsViewModel, value);
        }
    }
}
