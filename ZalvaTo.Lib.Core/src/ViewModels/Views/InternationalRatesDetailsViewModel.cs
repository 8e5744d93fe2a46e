/*
 * Backs the international-rates detail for one country, with IsILD selecting long-distance wording
 * and false selecting roaming wording. The constructor stores the flag and the rates and runs
 * SetupRateInformation once. That method fills the availability flag, the description, and the
 * talk, text and data value texts with their availability flags, all from InternationalRatesUtil.
 * Headers and unit suffixes are computed properties; a unit suffix turns blank when its rate is
 * unavailable.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class InternationalRatesDetailsViewModel : BaseViewModel
    {
        #region Variables

        string _talkRateValueText, _textRateValueText, _dataRateValueText;
        bool _isServiceAvailable, _isILD, _showOrHideRatesDetails;
        /// <summary>
        /// SetupRateInformation overwrites all three flags during construction.
        /// </summary>
        bool _talkRateAvailable = true, _textRateAvaiable = true, _dataRateAvailable = true;

        InternationalRates _internationalRates;

        #endregion

        #region Constructor

        public InternationalRatesDetailsViewModel(bool isILD, InternationalRates internationalRates)
        {
            _isILD = isILD;
            _internationalRates = internationalRates;
            SetupRateInformation();
        }

        #endregion

        #region Public properties

        public string Title => IsILD ? LocalizedStrings.InternationalRates_LongDistanceRates : LocalizedStrings.InternationalRates_RoamingRates;

        public string Description { get; private set; }

        public string Talk => LocalizedStrings.InternationalRates_Talk_LineHeader;

        public string Text => LocalizedStrings.InternationalRates_Text_LineHeader;

        public string Data => LocalizedStrings.InternationalRates_Data_LineHeader;

        public string DollarSign => LocalizedStrings.DollarSign;

        /// <summary>
        /// Blank when talk rates are unavailable, so no per-minute unit follows a non-rate value.
        /// PerText and PerMb follow the same rule.
        /// </summary>
        public string PerMinText => TalkRatesAvailable ? LocalizedStrings.InternationalRates_Min : "";

        public string PerText => TextRatesAvailable ? LocalizedStrings.InternationalRates_Text : "";

        public string PerMb => DataRatesAvailable ? LocalizedStrings.InternationalRates_Mb : "";

        /// <summary>
        /// The accessibility texts are recomputed from the stored rates on every read.
        /// </summary>
        public string TalkAccessibilityText => InternationalRatesUtil.GetTalkInformationText(_internationalRates, IsILD);

        public string MessagesAccessibilityText => InternationalRatesUtil.GetMessageInformationText(_internationalRates, IsILD);

        public string DataAccessibilityText => InternationalRatesUtil.GetDataInformationText(_internationalRates, IsILD);

        #endregion

        #region Private methods

        private void SetupRateInformation()
        {
            // Writes the backing field directly, so IsServiceAvailable raises no change
            // notification here.
            _isServiceAvailable = InternationalRatesUtil.IsServiceAvailable(_internationalRates, IsILD);

            // Details always show in long-distance mode; in roaming mode they show only when
            // service is available.
            ShowOrHideRatesDetails = IsILD || _isServiceAvailable;

            // Requires non-null rates, because CountryName is read without a null check.
            var countryName = _internationalRates.CountryName;

            // There are four cases. Available and long-distance gives the long-distance info.
            // Available and roaming gives the roaming info. Unavailable and long-distance still
            // gives the long-distance info. Unavailable and roaming gives the not-available text.
            // The long-distance and roaming info texts are formatted with the country name.
            Description = _isServiceAvailable ? IsILD ? string.Format(LocalizedStrings.InternationalRates_LongDistanceInfo, countryName) : string.Format(LocalizedStrings.InternationalRates_RoamingInfo, countryName) : IsILD ? string.Format(LocalizedStrings.InternationalRates_LongDistanceInfo, countryName) : LocalizedStrings.InternationalRates_InternationalServicesNotAvailable;

            (TalkRateValueText, TalkRatesAvailable) = InternationalRatesUtil.GetTalkRateText(_internationalRates, IsILD);

            (TextRateValueText, TextRatesAvailable) = InternationalRatesUtil.GetTextRateText(_internationalRates, IsILD);

            (DataRateValueText, DataRatesAvailable) = InternationalRatesUtil.GetDataRateText(_internationalRates, IsILD);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each value text is set together with its availability flag, through tuple deconstruction
        /// in SetupRateInformation.
        /// </summary>
        public string TalkRateValueText
        {
            get => _talkRateValueText;
            set => SetProperty(ref _talkRateValueText, value);
        }

        public string TextRateValueText
        {
            get => _textRateValueText;
            set => SetProperty(ref _textRateValueText, value);
        }

        public string DataRateValueText
        {
            get => _dataRateValueText;
            set => SetProperty(ref _dataRateValueText, value);
        }

        public bool IsServiceAvailable
        {
            get => _isServiceAvailable;
            set => SetProperty(ref _isServiceAvailable, value);
        }

        public bool IsILD
        {
            get => _isILD;
            set => SetProperty(ref _isILD, value);
        }

        public bool TalkRatesAvailable
        {
            get => _talkRateAvailable;
            set => SetProperty(ref _talkRateAvailable, value);
        }

        public bool TextRatesAvailable
        {
            get => _textRateAvaiable;
            set => SetProperty(ref _textRateAvaiable, value);
        }

        public bool DataRatesAvailable
        {
            get => _dataRateAvailable;
            set => SetProperty(ref _dataRateAvailable, value);
        }

        public bool ShowOrHideRatesDetails
        {
            get => _showOrHideRatesDetails;
            set => SetProperty(ref _showOrHideRatesDetails, value);
        }

        #endregion
    }
}
