/*
 * Reads enums like StringEnumConverter but yields null when the base reader cannot map the JSON
 * value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace ZalvaTo.Lib.Core.Converters
{
    public class StringToEnumWithNullCheckConverter : StringEnumConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);

            }
            catch (JsonSerializationException exception)
            {
                // Only JsonSerializationException is caught; any other exception still propagates.
                return null;
            }
        }
    }

}
