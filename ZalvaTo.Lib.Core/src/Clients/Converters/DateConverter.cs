using System;
using System.Globalization;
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
            DateTime dateValue = reader.Value is DateTime readDate ? readDate : DateTime.Parse(reader.Value.ToString());
			TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(EasternTimeZoneKey);
			return TimeZoneInfo.ConvertTime(dateValue, timeZone);
		}

        /// <summary>
        /// Writes the Eastern time read above back as its UTC instant, so reading it again (from
        /// the session cache) converts from the same instant instead of shifting it once more.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(EasternTimeZoneKey);
            DateTime easternTime = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
            writer.WriteValue(TimeZoneInfo.ConvertTimeToUtc(easternTime, timeZone).ToString("o", CultureInfo.InvariantCulture));
        }
    }

}
