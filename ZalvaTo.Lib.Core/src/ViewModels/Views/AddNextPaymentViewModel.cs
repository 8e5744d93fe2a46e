/*
 * Presents the next scheduled payment and an optional make-payment button. NewInstance resolves
 * the view model, copies the title, date and details from the NextPayment model, and builds the
 * accessibility label from them. It shows the button only when the OTMP feature flag is on and the
 * caller reports a balance. Pressing the button invokes OnMakePayment and then tracks two
 * analytics events.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AddNextPaymentViewModel : BaseViewModel
    {
        #region Public Methods
        public static AddNextPaymentViewModel NewInstance(CompositeDisposable parentDisposables, NextPayment nextPayment, bool hasBalance)
        {
            var viewModel = DependencyContainer.Get<AddNextPaymentViewModel>();
            viewModel.InheritedParentDisposables = parentDisposables;
            viewModel.NextPaymentTitleText = nextPayment?.Title;
            viewModel.NextPaymentDateText = nextPayment?.PaymentDate;
            viewModel.NextPaymentDetailsText = nextPayment?.Details;
            // Joins the title and date with one space. If nextPayment is null, both parts are null
            // and the label is a single space.
            viewModel.NextPaymentDateAccessibilityLabel = $"{viewModel.NextPaymentTitleText} {viewModel.NextPaymentDateText}";
            viewModel.MakePaymentButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton;
            viewModel.MakePaymentCommand = ReactiveCommand.Create(viewModel.MakePayment);
            // Both conditions are required, so with the flag off hasBalance has no effect.
            viewModel.HasMakePaymentCTA = viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP) && hasBalance;
            return viewModel;
        }
        #endregion

        #region Interface Properties
        public string NextPaymentTitleText { get; set; }
        public string NextPaymentDateText { get; set; }
        public string NextPaymentDetailsText { get; set; }
        public string NextPaymentDateAccessibilityLabel { get; set; }
        public string MakePaymentButtonText { get; set; }
        public bool HasMakePaymentCTA { get; set; }
        public Action OnMakePayment { get; set; }
        #endregion
        #region Interface Methods
        private void MakePayment()
        {
            var analyticsAction = new Dictionary<string, object>()
                {{AnalyticsVariables.Common.CurrPageElemStrValue, AnalyticsValues.NextPayment.MakeNextPayment}};
            // The callback runs before either analytics event, so an exception thrown from it
            // skips the tracking.
            OnMakePayment?.Invoke();
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.NextPayment.MakePaymentAction, analyticsAction);
            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFeature);
        }
        #endregion
        #region Commands
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> MakePaymentCommand;
        #endregion
    }
}
