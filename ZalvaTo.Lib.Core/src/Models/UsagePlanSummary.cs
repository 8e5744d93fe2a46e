/*
 * Usage summaries for one plan type, broken down by country.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
namespace ZalvaTo.Lib.Core.Models
{
	/// <summary>
	/// Title is contract metadata only and does not rename this object or its JSON keys.
	/// </summary>
	[JsonObject(Title = "byPlanType")]
	public class UsagePlanSummary
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public UsagePlanType PlanType { get; set; }

		public IList<SummaryDataByCountry> SummaryDataByCountry { get; set; }
	}
}
