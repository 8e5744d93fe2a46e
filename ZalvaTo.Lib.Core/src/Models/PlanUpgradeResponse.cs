/*
 * Maps the result of a plan upgrade from JSON: card, cycle and payment dates, pre- and post-tax
 * amounts, account and transaction numbers, charge and fee lists, statement status and line
 * details. The line name is stored raw and URL-decoded when read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PlanUpgradeResponse
    {
        [JsonProperty("card")]
        public CreditCard Card { get; set; }
        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }
        [JsonProperty("cycleEndDate")]
        public DateTime CycleEndDate { get; set; }
        [JsonProperty("cycleStartDate")]
        public DateTime CycleStartDate { get; set; }
        [JsonProperty("paymentDate")]
        public DateTime PaymentDate { get; set; }
        [JsonProperty("amountPostTax")]
        public decimal AmountPostTax { get; set; }
        [JsonProperty("amountPreTax")]
        public decimal AmountPreTax { get; set; }
        /// <summary>
        /// These four numbers are ints, so each JSON value must be a whole number within int range
        /// for reading to succeed.
        /// </summary>
        [JsonProperty("accountSecurityCode")]
        public int AccountSecurityCode { get; set; }
        [JsonProperty("lineId")]
        public int LineId { get; set; }
        [JsonProperty("mobileAccountNumber")]
        public int MobileAccountNumber { get; set; }
        [JsonProperty("transactionId")]
        public int TransactionId { get; set; }
        /// <summary>
        /// The two fee lists are filled from their own fields and are never merged.
        /// </summary>
        [JsonProperty("allInTaxesAndFees")]
        public List<AdditionalCharge> AllInTaxesAndFees { get; set; }
        [JsonProperty("taxesAndFees")]
        public List<AdditionalCharge> TaxesAndFees { get; set; }
        /// <summary>
        /// Each charge item reuses MonthlyCharge and its converters.
        /// </summary>
        [JsonProperty("chargeItems")]
        public List<MonthlyCharge> ChargeItems { get; set; }
        [JsonProperty("statementStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StatementStatusType StatementStatus { get; set; }
        /// <summary>
        /// Private, yet bound to lineName because the JsonProperty attribute opts it in.
        /// </summary>
        [JsonProperty("lineName")]
        string _lineName { get; set; }
        public string LineName { get
			{
				return HttpUtility.UrlDecode(_lineName);
			} set => _lineName = value;
		}
        [JsonProperty("lineNumber")]
        public string LineNumber { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("primaryAccountNumber")]
        public string PrimaryAccountNumber { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
