/*
 * Turns an HttpResponseMessage and a measured response time into a dictionary of analytics
 * variables describing an API call. Request details come from the response's RequestMessage, and
 * status values come from the response itself. The message and transaction-id values each read the
 * response body synchronously and parse it as a JSON object. When parsing fails, they log the
 * error and fall back to the reason phrase or to an empty string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Utils
{
	public static class ApiAnalyticsUtil
	{
		/// <summary>
		/// The class name is passed to Logger as the tag for both parse-failure logs.
		/// </summary>
		private static readonly string TAG = typeof(ApiAnalyticsUtil).Name;

		public static Dictionary<string, object> CreateAnalyticsData(HttpResponseMessage response, int responseTime)
		{
			// Response time is stored as passed in, under the millisecond key. The message and
			// txnId JTokens are flattened to strings with ToString.
			var systemVariables = new Dictionary<string, object>
			{
				{ AnalyticsConstants.Variables.Api.QueryParameters, response?.RequestMessage?.RequestUri?.Query },
				{ AnalyticsConstants.Variables.Api.IsSuccessful, response?.IsSuccessStatusCode },
				{ AnalyticsConstants.Variables.Api.ResponseCode, ((int)response?.StatusCode).ToString() },
				{ AnalyticsConstants.Variables.Api.ServiceResult, DetermineAnalyticsServiceResult(response) },
				{ AnalyticsConstants.Variables.Api.ResponseTimeMs, responseTime },
				{ AnalyticsConstants.Variables.Api.Host, response?.RequestMessage?.RequestUri?.Host },
				{ AnalyticsConstants.Variables.Api.Path, response?.RequestMessage?.RequestUri?.AbsolutePath },
				{ AnalyticsConstants.Variables.Api.HttpVerb, response?.RequestMessage?.Method?.ToString() },
				{ AnalyticsConstants.Variables.Api.ResponseText, DetermineMessage(response).ToString() },
				{ AnalyticsConstants.Variables.Api.TxnIdProperties, DetermineTxnId(response).ToString() },
			};

			return systemVariables;
		}

		private static JToken DetermineMessage(HttpResponseMessage response)
		{
			try
			{
				// The body is read by blocking on .Result. DetermineTxnId reads it again
				// separately.
				var resultJson = response?.Content?.ReadAsStringAsync().Result;

				if(resultJson != null)
				{
					// The cast expects a top-level JSON object. A body that is an array, or a body
					// without a "message" key, throws and lands in the catch, which returns the
					// reason phrase.
					var jsonObj = (JObject)JsonConvert.DeserializeObject(resultJson);

					if (jsonObj.GetValue("message").ToString().IsNullOrWhiteSpace())
					{
						return response?.ReasonPhrase;
					}
					else
					{
						//Configure Get status status error message to get a more detail message for SSX error message.
						if (response.RequestMessage.RequestUri.AbsolutePath.Contains("/activate/status"))
						{
							// For activation-status paths, the detail text appends the message,
							// status, callToActivate and porting error code in that order. A blank
							// porting code is shown as "N/A".
							string responseMessage = $" - Response Message: {jsonObj.GetValue("message")}";
							string activationStatus = $" - Activation Status: {jsonObj.GetValue("status")}";
							string callToActive = $" - Call To Activate: {jsonObj.GetValue("callToActivate")}";
							string portingErrorCode = $" - Porting Error Code: {(string.IsNullOrWhiteSpace(jsonObj.GetValue("portingErrorCode").ToString()) ? "N/A" : jsonObj.GetValue("portingErrorCode"))}";

							return response?.ReasonPhrase + responseMessage + activationStatus + callToActive + portingErrorCode;
						}

						// For example, reason "Bad Request" with message "x" gives "Bad Request -
						// Response Message: x".
						return response?.ReasonPhrase + " - Response Message: " + jsonObj.GetValue("message");
					}
				}
				else
				{
					return response?.ReasonPhrase;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(TAG, $"{nameof(ApiAnalyticsUtil)}() Failed: ", ex);
				return response?.ReasonPhrase;
			}
		}

		private static JToken DetermineTxnId(HttpResponseMessage response)
		{
			try
			{
				var resultJson = response?.Content?.ReadAsStringAsync().Result;

				if (resultJson != null)
				{
					var dataDict = (JObject)JsonConvert.DeserializeObject(resultJson);
					// A body without "txnId" yields an empty string rather than null.
					return dataDict.TryGetValue("txnId", out JToken txnId) ? txnId.ToString() : string.Empty;
				}
				else
				{
					return string.Empty;
				}

			}
			catch (Exception ex)
			{
				Logger.Error(TAG, $"{nameof(ApiAnalyticsUtil)}() Failed: ", ex);
				return string.Empty;
			}
		}

		private static String DetermineAnalyticsServiceResult(HttpResponseMessage response)
		{
			// A success status wins outright. Among failures, only 408 maps to TimeOut, so a 404
			// or a 500 reports Failure.
			if( response.IsSuccessStatusCode)
			{
				return AnalyticsConstants.Values.Api.ServiceResults.Success;
			}
			return response.StatusCode == HttpStatusCode.RequestTimeout ? AnalyticsConstants.Values.Api.ServiceResults.TimeOut : AnalyticsConstants.Values.Api.ServiceResults.Failure;
		}
	}
}
