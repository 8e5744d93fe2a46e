/*
 * Builds the payment summary shown for a statement or a plan upgrade: whether it is paid or
 * scheduled, the payment date, a confirmation code and a nested PaymentInformationViewModel for
 * the payment method. Instances come from the two NewInstance factories, which resolve an object
 * from DependencyContainer and fill the privately set properties. The statement factory consults
 * the OTMP feature flag. When the flag is on and the auto-pay card lacks data, the confirmation
 * code and payment method come from the statement's first recorded payment instead. The
 * accessibility strings are computed on read, so the setters raise change notifications for them.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentDetailsViewModel : BaseViewModel
    {
        private bool _isPaid;
        private string _paymentConfirmationCodeText;
        private string _paymentConfirmationCodeValue;
        private string _paymentDateValue;
        private PaymentInformationViewModel _paymentInformationViewModel;

        #region Properties

        /// <summary>
        /// Read from DynamicConfigManager on each access, so the statement factory reads it once
        /// for each helper it passes it to.
        /// </summary>
        private bool OTMPFeatureFlag => DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);

        #endregion

        #region Object Creation

        public static PaymentDetailsViewModel NewInstance(PlanUpgradeResponse planUpgradeResponse)
        {
            var paymentDetailsViewModel = DependencyContainer.Get<PaymentDetailsViewModel>();
            
            // A null response yields a null status, which never equals Paid, so IsPaid is false.
            paymentDetailsViewModel.IsPaid =
                planUpgradeResponse?.StatementStatus == StatementStatusType.Paid;
            
            paymentDetailsViewModel.IsCreditCardInfoInvalid =
                CreditCardUtil.IsCreditCardInformationInvalid(planUpgradeResponse?.Card?.CardType);
            
            // With a null response the whole chain short-circuits and the date value is null.
            paymentDetailsViewModel.PaymentDateValue = planUpgradeResponse?.PaymentDate.ToEasternDateTime().ToFullDateString();
            paymentDetailsViewModel.PaymentConfirmationCodeValue = planUpgradeResponse?.Card?.PaymentAuthorizationNumber;
            // Uses the CreditCard constructor, which shows the card number and type image but no
            // expiry status.
            paymentDetailsViewModel.PaymentInformationViewModel = new PaymentInformationViewModel(
                LocalizedStrings.Billing_PaymentMethod, planUpgradeResponse?.Card);

            return paymentDetailsViewModel;
        }

        public static PaymentDetailsViewModel NewInstance(BillStatement statement, DTOs.PaymentMethodDTO autoPaymentMethod)
        {
            var paymentDetailsViewModel = DependencyContainer.Get<PaymentDetailsViewModel>();

            // Replaced with an empty statement so the unconditional statement.DebitDate read below
            // cannot throw on null.
            if (statement == null)
            {
                statement = new BillStatement();
            }

            paymentDetailsViewModel.IsPaid = BillStatementUtil.IsPaid(statement);

            // Without an auto-pay method, IsCreditCardInfoInvalid keeps its default of false.
            if (autoPaymentMethod != null)
            {
                paymentDetailsViewModel.IsCreditCardInfoInvalid =
                CreditCardUtil.IsCreditCardInformationInvalid(autoPaymentMethod.CardType);
            }

            paymentDetailsViewModel.PaymentDateValue = statement.DebitDate.ToEasternDateTime().ToFullDateString();
            paymentDetailsViewModel.PaymentConfirmationCodeValue = DeterminePaymentConfirmationCodeValue(
                    statement, paymentDetailsViewModel.OTMPFeatureFlag);
            paymentDetailsViewModel.PaymentInformationViewModel = DeterminePaymentInformationVM(autoPaymentMethod, statement,
                    paymentDetailsViewModel.OTMPFeatureFlag);
            return paymentDetailsViewModel;
        }

        #endregion

        #region Constructor

        public PaymentDetailsViewModel()
        {
            // Set in the constructor so every instance carries the label before any value is
            // assigned.
            PaymentConfirmationCodeText = LocalizedStrings.Billing_PaymentConfirmationCode;
        }
        #endregion

        #region Public Properties

        public bool IsCreditCardInfoInvalid { get; private set; }

        /// <summary>
        /// PaymentDateText and PaymentDateAccessibilityText are derived from this flag, so both are
        /// announced whenever it is set.
        /// </summary>
        public bool IsPaid
        {
            get => _isPaid;
            private set
            {
                SetProperty(ref _isPaid, value);
                NotifyPropertyChanged(nameof(PaymentDateText));
                NotifyPropertyChanged(nameof(PaymentDateAccessibilityText));
            }
        }

        public string PaymentConfirmationCodeAccessibilityText =>
            $"{PaymentConfirmationCodeText} {PaymentConfirmationCodeValue}";

        public string PaymentConfirmationCodeText
        {
            get => _paymentConfirmationCodeText;
            private set
            {
                SetProperty(ref _paymentConfirmationCodeText, value);
                NotifyPropertyChanged(nameof(PaymentConfirmationCodeAccessibilityText));
            }
        }

        public string PaymentConfirmationCodeValue
        {
            get => _paymentConfirmationCodeValue;
            private set
            {
                SetProperty(ref _paymentConfirmationCodeValue, value);
                NotifyPropertyChanged(nameof(PaymentConfirmationCodeAccessibilityText));
            }
        }

        /// <summary>
        /// A paid statement reads as the paid label, the localized "on" word and the date;
        /// otherwise it reads as the scheduled label and the date with no joining word.
        /// </summary>
        public string PaymentDateAccessibilityText
            => IsPaid ? $"{PaymentDateText} {LocalizedStrings.On} {PaymentDateValue}" : $"{PaymentDateText} {PaymentDateValue}";

        public string PaymentDateText => IsPaid
            ? LocalizedStrings.Billing_Paid
            : LocalizedStrings.Billing_Scheduled;

        public string PaymentDateValue
        {
            get => _paymentDateValue;
            private set
            {
                SetProperty(ref _paymentDateValue, value);
                NotifyPropertyChanged(nameof(PaymentDateAccessibilityText));
            }
        }

        public PaymentInformationViewModel PaymentInformationViewModel
        {
            get => _paymentInformationViewModel;
            private set => SetProperty(ref _paymentInformationViewModel, value);
        }
#endregion

#region Helpers
        private static string DeterminePaymentConfirmationCodeValue(BillStatement billStatement,
            bool otmpFeatureFlag)
        {
            // The null-conditional chain gives null when the statement or its card is missing, and
            // null != false is true, so the fallback is tried whenever the flag is on and no
            // usable authorization number exists. If there is no payment to fall back on, the
            // card's value is returned, possibly null.
            if (otmpFeatureFlag && billStatement?.AutoPayCreditCard?.PaymentAuthorizationNumber.IsNullOrWhiteSpace() != false)
            {
                var payment = GetPayment(billStatement);
                if (payment != null)
                {
                    return payment?.ConfirmationNumber;
                }
            }
            return billStatement?.AutoPayCreditCard?.PaymentAuthorizationNumber;
        }

        private static PaymentInfoObject GetPayment(BillStatement billStatement)
        {
            // Count > 0 is false when Payments is null, so a missing list and an empty one both
            // give null; otherwise the first payment is returned.
            if (!(billStatement?.Payments?.Count > 0)) return null;
            return billStatement?.Payments.ElementAt(0);        
        }

        private static PaymentInformationViewModel DeterminePaymentInformationVM(DTOs.PaymentMethodDTO autoPaymentMethod, BillStatement billStatement,
            bool otmpFeatureFlag)
        {
            // The fallback needs all four conditions: the flag on, no card number, a statement,
            // and a card whose type is Unknown. A missing card makes the type comparison false, so
            // the fallback is skipped in that case.
            if (otmpFeatureFlag && billStatement?.AutoPayCreditCard?.Number.IsNullOrWhiteSpace() != false && 
                 billStatement != null && 
                 billStatement.AutoPayCreditCard?.CardType == CreditCardType.Unknown)
            {
                var payment = GetPayment(billStatement);
                if (payment != null)
                {
                    // This constructor does not set IsTitleEmpty, so it is set here to match the
                    // empty title.
                    return new PaymentInformationViewModel(string.Empty, payment.CardType, payment.Last4CN)
                    {
                        IsTitleEmpty = true
                    };
                }
            }
            // Passing false hides the expiry status container in the summary.
            return new PaymentInformationViewModel(LocalizedStrings.Billing_PaymentMethod,autoPaymentMethod, billStatement, false);
        }
#endregion
    }
}
