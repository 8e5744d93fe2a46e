/*
 * Backs one row in a country list, exposing the country's id, name and image URL plus fixed
 * chevron and accessibility strings. NewInstance gets an instance from the dependency container
 * and then replaces its country and selection callback. When a row is tapped, OnCountrySelected
 * tracks an analytics event that carries the country id and then passes the same id to
 * OnCountrySelect.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class CountryCellViewModel : BaseViewModel
    {
        #region Variables
        Country _country;

        #endregion

        #region Lifecycle

        public static CountryCellViewModel NewInstance(Country country, Action<string> onCountrySelect)
        {
            var viewModel = DependencyContainer.Get<CountryCellViewModel>();

            viewModel._country = country;
            viewModel.OnCountrySelect = onCountrySelect;
            return viewModel;

        }

        public CountryCellViewModel(Country country, IImageManager imageManager)
        {
            _country = country;
            ImageManager = imageManager;
        }

        public IImageManager ImageManager {get; private set;}
        #endregion

        #region Properties

        /// <summary>
        /// Each country-derived value reads _country at call time and is null when no country is
        /// set.
        /// </summary>
        public string CountryId =>
            _country?.Id;

        public string CountryName =>
            _country?.Name;

        public string CountryImageURLName =>
            _country?.ImageUrl;

        public string ChevronImageName =>
            "ki_chevron_right";

        public string CountryCellAccessibilityHint =>
            LocalizedStrings.Accessibility_Hint_Countries;

        /// <summary>
        /// False for both a null and an empty URL, so the view can skip loading an image for that
        /// country.
        /// </summary>
        public bool CountryImageURLIsValid =>
            !string.IsNullOrEmpty(CountryImageURLName);

        public Action<string> OnCountrySelect { get; set; }

        #endregion

        #region Methods

        public void OnCountrySelected()
        {
            var eventData = CountrySelectedActionAnalyticsData(CountryId);

            AnalyticsManager?.Track(
                AnalyticsConstants.EventNames.CountrySearch.SelectSearchCountryAction,
                eventData
            );

            // The id is passed after tracking, so the analytics event is recorded even when no
            // callback is set.
            OnCountrySelect?.Invoke(CountryId);
        }

        /// <summary>
        /// Builds a one-entry payload under the country search key; a null id is stored as a null
        /// value.
        /// </summary>
        Dictionary<string, object> CountrySelectedActionAnalyticsData(string countryId) =>
            new Dictionary<string, object>()
            {
                { AnalyticsConstants.Variables.CountrySearch.PageElementStringValue, countryId }
            };

        #endregion

    }
}
