/*
 * Backs a protection plan card that has one of two forms, chosen once by isInsured: an insured
 * card titled with the plan name and offering a View Details element, or an uninsured card with
 * fixed localized text and a Learn More link whose command opens a web page. Both actions record
 * an analytics event before acting. Every service call uses ?., so an absent manager or handler is
 * simply skipped.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ProtectionPlanViewModel : BaseViewModel
    {
        string _title;
        bool _notInsured;

        public ProtectionPlanViewModel(InsurancePlanInfo insurancePlan, bool isInsured, bool isWatchLine)
        {
            NotInsured = !isInsured;
            NoSMPPLearnMoreCommand = ReactiveCommand.Create(LearnMoreSMPP);
            IsWatchLine = isWatchLine;
            // insurancePlan is read only in this branch, so callers may pass null when isInsured
            // is false; ViewDetailsSingleElementViewModel then stays null.
            if (isInsured)
            {
                Title = insurancePlan.Name;
                Description = LocalizedStrings.ProtectionPlan_CardText;
                ViewDetailsSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.ViewDetails, "")
                {
                    OnElementSelected = NavElementSelected
                };
            }
            else
            {
                Title = LocalizedStrings.ProtectionPlan_DamagedLostStolenTitle;
                Description = LocalizedStrings.ProtectionPlan_DamagedLostStolenDescription;
                LinkText = LocalizedStrings.LearnMore;
            }
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Description { get; }
        public string LinkText { get; set; }
        public Action OnViewDetails { get; set; }

        public SingleElementViewModel ViewDetailsSingleElementViewModel { get; }
        public ReactiveCommand<Unit, Unit> NoSMPPLearnMoreCommand { get; set; }
        public bool NotInsured
        {
            get => _notInsured;
            set => SetProperty(ref _notInsured, value);
        }
        public bool IsWatchLine { get; }

        void LearnMoreSMPP()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SMPP.LearnMoreUrlAction);
            WebHandler?.ShowNativeWebViewController(ConfigManager?.NoProtectionPlanUrl);
        }

        void NavElementSelected()
        {
            // The watch-line flag picks which analytics event is logged; if OnViewDetails is
            // unset, the tap only records analytics.
            AnalyticsManager?.Track(IsWatchLine
                ? AnalyticsConstantsFile.AnalyticsEvents.SMPP.ViewDetailWatchAction
                : AnalyticsConstantsFile.AnalyticsEvents.SMPP.ViewSMPPDetailsAction);
            OnViewDetails?.Invoke();
        }
    }
}
