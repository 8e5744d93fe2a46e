/*
 * Configures a payment-processing alert with its text, the payment amount, the auto-pay method and
 * callbacks.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Models
{
    public class PaymentProcessingAlertOptions
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string PaymentAmountTitle { get; set; }
        public string PaymentMethodTitle { get; set; }
        public string PrimaryButtonText { get; set; }
        public decimal PaymentAmount { get; set; }
        public PaymentMethodDTO AutoPaymentMethod { get; set; }
        /// <summary>
        /// The button action returns a Task to await; OnDismissed is a plain Action with no
        /// default, so it may be null.
        /// </summary>
        public Func<Task> OnPrimaryButtonCallToAction { get; set; }
        public Action OnDismissed { get; set; }
    }
}
