using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Clients.Converters
{
    public class DateConverter: IsoDateTimeConverter
    {
        const string EasternTimeZoneKey = "America/New_York";

        /// <summary>
        /// Parses the raw token text and converts it to Eastern time. FindSystemTimeZoneById throws
        /// if the platform does not know this time zone id.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            DateTime dateValue = DateTime.Parse(reader.Value.ToString());
			TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(EasternTimeZoneKey);
			return TimeZoneInfo.ConvertTime(dateValue, timeZone);
		}
    }

}
