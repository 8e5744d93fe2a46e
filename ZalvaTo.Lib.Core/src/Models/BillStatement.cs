/*
 * One billing statement: totals and fees, billing-cycle and debit dates, autopay card or bank
 * account, per-line details, taxes, credits, aggregations and payments. Several members lack
 * JsonProperty and bind by their own names, while others take different JSON keys, such as
 * statementTotal for Balance and servicePeriodFrom and servicePeriodThru for the cycle dates.
 */
using System;
using System.Net.Mail;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class BillStatement
    {
        [JsonProperty("standaloneUser")]
        public bool IsStandaloneCustomer { get; set; }

        [JsonProperty("statementTotal")]
        public decimal Balance { get; set; }

        [JsonProperty("totalFees")]
        public decimal Fees { get; set; }

        /// <summary>
        /// Days remaining is typed decimal, so fractional values are kept.
        /// </summary>
        [JsonProperty("daysRemaining")]
        public decimal DaysRemaining { get; set; }

        [JsonProperty("debitDate")]
        public DateTime DebitDate { get; set; }

        [JsonProperty("servicePeriodFrom")]
        public DateTime BillCycleStartDate { get; set; }

        [JsonProperty("servicePeriodThru")]
        public DateTime BillCycleEndDate { get; set; }

        [JsonProperty("autoPayCard")]
        public CreditCard AutoPayCreditCard { get; set; }

        [JsonProperty("autoPayEft")]
        public BankAccount AutoPayBankAccount { get; set; }

        [JsonProperty("lineDetails")]
        public List<AccountLine> AccountLines { get; set; }

        /// <summary>
        /// Taxes and fees come from the taxesAndFees key; AllInTaxesAndFees below has no attribute
        /// and binds by its own name.
        /// </summary>
        [JsonProperty("taxesAndFees")]
        public List<AdditionalCharge> AdditionalCharges { get; set; }
      
        public List<AdditionalCharge> AllInTaxesAndFees { get; set; }

        [JsonProperty("primaryAccountNumber")]
        public string PrimaryAccountNumber { get; set; }

        [JsonProperty("mobileAccountNumber")]
        public string MobileAccountNumber { get; set; }

        [JsonProperty("serviceUsageCharges")]
        public List<MonthlyCharge> ServiceUsageCharges { get; set; }

        [JsonProperty("statementStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StatementStatusType StatementStatus { get; set; }

        [JsonProperty("totalDataIncluded")]
        public decimal TotalDataIncluded { get; set; }


        public int StatementVersion { get; set; }

        public List<CreditCharge> Credits { get; set; }

        /// <summary>
        /// The singular Aggregation key fills this list.
        /// </summary>
        [JsonProperty("Aggregation")]
        public List<Aggregation> Aggregations { get; set; }

        public string AccountSecurityCode { get; set; }

        public List<PaymentInfoObject> Payments { get; set; }

        /// <summary>
        /// Not derived from Balance here; both are set independently from the JSON.
        /// </summary>
        public decimal AmountDue { get; set; }

    }
}
