/*
 * Builds the past-due payment card for an account balance. NewInstance resolves the view model
 * from the dependency container and fills it in place, choosing between two actions. An expired
 * auto-pay method leads to an edit-payment command that passes that method to OnEditPayment;
 * otherwise a make-payment command calls OnMakePayment. Both commands track analytics before
 * invoking their callback, and the button's visibility comes from the OTMP feature flag in either
 * case.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using AnalyticsConstantsFile = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PastDuePaymentViewModel : BaseViewModel
    {
        private AccountBalanceSummary _accountBalanceSummary;
        private PaymentMethodDTO _autoPaymentMethod;

        /// <summary>
        /// This is assigned in NewInstance according to whether the auto-pay method has expired.
        /// </summary>
        public ReactiveCommand<Unit, Unit> MakePaymentCommand;
        public static PastDuePaymentViewModel NewInstance(CompositeDisposable parentDiposables, AccountBalanceSummary accountBalance, PaymentMethodDTO autoPaymentMethod, bool hgpEnabled)
        {
            var viewModel = DependencyContainer.Get<PastDuePaymentViewModel>();

            viewModel.InheritedParentDisposables = parentDiposables;
            viewModel._accountBalanceSummary = accountBalance;
            viewModel.PastDuePaymentImageName = "ki_caution_circle_f";
            viewModel.PastDuePaymentText = LocalizedStrings.PastDue_Title;
            // This is computed before the details text, which embeds the formatted amount.
            viewModel.PastDuePaymentAmount = accountBalance.Unpaid.ToDecimalPointsWithoutRoundingwithDollarSign();
            viewModel.PastDueTitleAccessibilityText = string.Format("{0}, {1}", LocalizedStrings.PastDue_Image_Title, viewModel.PastDuePaymentText);
            viewModel._autoPaymentMethod = autoPaymentMethod;

            // autoPaymentMethod is dereferenced here, so callers must pass a non-null method.
            if (autoPaymentMethod.Expired)
            {
                viewModel.PastDuePaymentDetailsText = (hgpEnabled)
                    ? LocalizedStrings.PastDueAutoPayExpired_Message_HGPEnabled
                    : LocalizedStrings.PastDueAutoPayExpired_Message;
                viewModel.MakePaymentButtonText = LocalizedStrings.AutoPay_EditPaymentMethod;
                viewModel.MakePaymentCommand = ReactiveCommand.Create(viewModel.EditPayment);
                // Both branches read the same flag, so visibility does not depend on which command
                // was chosen.
                viewModel.HasMakePaymentCTA = viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);
            }
            else
            {
                viewModel.PastDuePaymentDetailsText = viewModel.DeterminePastDuePaymentDetailsText(accountBalance, hgpEnabled, viewModel.PastDuePaymentAmount);
                viewModel.MakePaymentButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton;
                viewModel.MakePaymentCommand = ReactiveCommand.Create(viewModel.MakePayment);
                viewModel.HasMakePaymentCTA = viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);
            }

            return viewModel;
        }

        public Action OnMakePayment { get; set; }

        public Action<PaymentMethodDTO> OnEditPayment { get; set; }

        public bool HasMakePaymentCTA { get; set; }

        public string PastDuePaymentImageName { get; set; }

        public string PastDuePaymentText { get; set; }

        public string PastDuePaymentAmount { get; set; }

        public string PastDuePaymentDetailsText { get; set; }

        public string MakePaymentButtonText { get; set; }

        public string PastDueTitleAccessibilityText { get; set; }

        private string DeterminePastDuePaymentDetailsText(AccountBalanceSummary accountBalance, bool hgpEnabled, string pastDuePaymentAmount)
        {
            // Results are checked in this order: an overdue amount with hgp gives the HTPEnabled
            // text, and an overdue amount without hgp gives the overdue text. With nothing
            // overdue, hgp also gives the HTPEnabled text, and only no hgp formats the amount into
            // the past-due message. So whenever hgpEnabled is true, it alone decides the result.
            if (accountBalance.Overdue > 0 && hgpEnabled)
            {
                return LocalizedStrings.PastDue_Message_HTPEnabled;
            }
            else if (accountBalance.Overdue > 0)
            {
                return LocalizedStrings.OverDue_Message;
            }
            else if (!hgpEnabled)
            {
                return string.Format(LocalizedStrings.PastDue_Message, pastDuePaymentAmount);
            }
            else
            {
                return LocalizedStrings.PastDue_Message_HTPEnabled;
            }
        }

        private void MakePayment()
        {
            string analyticsValue = string.Empty;
            // Overdue takes precedence over Pastdue, and if neither is positive the tracked value
            // is an empty string. For example, Overdue 0 and Pastdue 40 records the past-due
            // value.
            if (_accountBalanceSummary.Overdue > 0)
            {
                analyticsValue = AnalyticsConstantsFile.AnalyticsValues.OTMP.EnumHotlined;
            }
            else if (_accountBalanceSummary.Pastdue > 0)
            {
                analyticsValue = AnalyticsConstantsFile.AnalyticsValues.OTMP.EnumPastDue;
            }

            var analyticsVariables = new Dictionary<string, object>() { { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, analyticsValue } };
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction, analyticsVariables);

            // The feature event is tracked after the callback returns.
            OnMakePayment?.Invoke();
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature, null);
        }

        private void EditPayment()
        {
            // Tags the edit action with the past-due card section before handing the stored
            // auto-pay method to OnEditPayment.
            var analyticsVariables = new Dictionary<string, object>() { { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstantsFile.AnalyticsValues.OTMPMethodErrors.PastDueCard } };
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction, analyticsVariables);
            OnEditPayment?.Invoke(_autoPaymentMethod);
        }
    }
}
