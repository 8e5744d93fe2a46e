/*
 * Builds the special-offers section of settings: fixed titles, a manage-preferences row and a
 * status line showing whether the user is opted in. Instances are meant to come from NewInstance,
 * which resolves the view model from the dependency container, stores the offers and then composes
 * the status line from StatusText and the computed value and color. Selecting the preferences row
 * hands the stored offers to OnManagePreferences and records an analytics event.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Models;
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using AnalyticsConstantsFile = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class SpecialOffersSectionViewModel : BaseViewModel {
        private MarketingSpecialOffers _marketingSpecialOffers;
        private const string EmptySpaceCharacter = " ";
        private bool _howOffersLatencyView;
        private List<DynamicFontString> _statusDescription;
        private LatencyMessageViewModel _latencyMessageViewModel;

        /// <summary>
        /// marketingSpecialOffers must not be null, since its MarketingOptInValue is read right
        /// away.
        /// </summary>
        public static SpecialOffersSectionViewModel NewInstance(MarketingSpecialOffers marketingSpecialOffers, bool showSpecialOffersLatencyView) {
            var viewModel = DependencyContainer.Get<SpecialOffersSectionViewModel>();
            viewModel._marketingSpecialOffers = marketingSpecialOffers;
            viewModel.ShowOffersLatencyView = showSpecialOffersLatencyView;

            (viewModel.StatusValue, viewModel.StatusTextColor) = viewModel.DetermineStatusTextAndColor(viewModel._marketingSpecialOffers.MarketingOptInValue);

            // Two segments: the status label with a trailing space in the default color, then the
            // value colored by DetermineStatusTextAndColor. StatusText must already hold the
            // label, which the constructor sets.
            viewModel.StatusDescription = new List<DynamicFontString> {
                new DynamicFontString($"{viewModel.StatusText}{EmptySpaceCharacter}", FontType.Regular, FontSizeType.Regular, TextColorType.Default),
                new DynamicFontString(viewModel.StatusValue, FontType.Regular, FontSizeType.Regular, viewModel.StatusTextColor)
            };

            return viewModel;
        }

        public SpecialOffersSectionViewModel() {
            SpecialOffersAndUpdatesTitleText = LocalizedStrings.Settings_SpecialOffers;
            SpecialOffersAndUpdatesDescriptionText = LocalizedStrings.Settings_SpecialOffersDescription;
            // The row's selection callback is ManagePreferences, so it relies on NewInstance
            // having stored the offers.
            ManagePreferencesSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.Settings_ManageSpecialOffersPreferences, "", true, true) {
                OnElementSelected = ManagePreferences
            };
            SpecialOffersLatencyMessageViewModel = new LatencyMessageViewModel(LocalizedStrings.LatencyMessage_SpecialOffers);
            StatusText = LocalizedStrings.Settings_SpecialOffersStatusText;
        }

        public string SpecialOffersAndUpdatesTitleText { get; set; }
        public string SpecialOffersAndUpdatesDescriptionText { get; set; }
        public string StatusText { get; set; }
        public string StatusValue { get; set; }
        public SingleElementViewModel ManagePreferencesSingleElementViewModel { get; set; }
        public TextColorType StatusTextColor { get; set; }
        public Action<MarketingSpecialOffers> OnManagePreferences { get; set; }

        public bool ShowOffersLatencyView {
            get { return _howOffersLatencyView; }
            set { SetProperty(ref _howOffersLatencyView, value); }
        }

        public List<DynamicFontString> StatusDescription {
            get { return _statusDescription; }
            set { SetProperty(ref _statusDescription, value); }
        }

        public LatencyMessageViewModel SpecialOffersLatencyMessageViewModel {
            get { return _latencyMessageViewModel; }
            set { SetProperty(ref _latencyMessageViewModel, value); }
        }

        /// <summary>
        /// Passes the offers to the owner's callback before tracking; each call is skipped when its
        /// target is null.
        /// </summary>
        private void ManagePreferences() {
            OnManagePreferences?.Invoke(_marketingSpecialOffers);
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.OptInSpecialOffers.SpecialOffersManagePreferencesSelectAction);
        }

        /// <summary>
        /// Opted in gives the on string in green, otherwise the off string in red; for example
        /// false yields Settings_SpecialOffersStatusOff with Red.
        /// </summary>
        private (string, TextColorType) DetermineStatusTextAndColor(bool isEnrolled) {
            var statusValue = isEnrolled ? LocalizedStrings.Settings_SpecialOffersStatusOn : LocalizedStrings.Settings_SpecialOffersStatusOff;
            TextColorType textColor = isEnrolled ? TextColorType.Green : TextColorType.Red;
            return (statusValue, textColor);
        }
    }
}
