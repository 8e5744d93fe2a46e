using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace ZalvaTo.Lib.Core.Helpers
{
    /// <summary>
    /// Reads a JSON object into a dictionary keyed by the enum in the first generic argument,
    /// parsing each property name as an enum member name. Writing is left to the serializer.
    /// </summary>
    public class EnumKeyDictionaryConverter : JsonConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        /// <c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            // Accepts any type that implements IDictionary<,>, whatever its key type. ReadJson
            // assumes the object type has two generic arguments with the enum key first.
            return objectType.GetTypeInfo().ImplementedInterfaces.Any(i => i.GetTypeInfo().IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
        }

        /// <summary>
        ///  Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The Newtonsoft.Json.JsonReader to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when objectType is null.</exception>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null dictionary rather than an empty one.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jObject = JObject.Load(reader);

            // Since there is no non-generic version of the IDictionary<TKey, TValue>
            // We will use reflection to obtain the collection of Enum and the type of its value
            var dictionary = Activator.CreateInstance(objectType);
            var enumType = objectType.GetTypeInfo().GenericTypeArguments[0];
            var valueType = objectType.GetTypeInfo().GenericTypeArguments[1];
            var iDictionaryMethods = typeof(IDictionary<,>).MakeGenericType(enumType, valueType).GetRuntimeMethods();

            var addMethod = iDictionaryMethods.First(method => method.Name == "Add");
            var removeMethod = iDictionaryMethods.First(method => method.Name == "Remove");
            var containsKeyMethod = iDictionaryMethods.First(method => method.Name == "ContainsKey");
            foreach (var item in jObject)
            {
                // A name the enum does not define (the check is case-sensitive) maps to the enum's
                // zero value, so several unknown names all land on that one key.
                var key = Enum.IsDefined(enumType, item.Key) ? Enum.Parse(enumType, item.Key) : Activator.CreateInstance(enumType);
                // String tokens are added as their raw text when the value type accepts a string,
                // and converted to the value type otherwise. Any other token is re-serialized and
                // deserialized into the value type.
                var itemValue = item.Value.Type == JTokenType.String
                    ? (valueType.GetTypeInfo().IsAssignableFrom(typeof(string).GetTypeInfo()) ? item.Value.ToString() : item.Value.ToObject(valueType))
                    : JsonConvert.DeserializeObject(item.Value.ToString(), valueType);

                // Remove-then-add means a repeated key keeps the last value, where a plain Add
                // would throw.
                if ((bool)containsKeyMethod.Invoke(dictionary, new object[] { key }))
                {
                    removeMethod.Invoke(dictionary, new object[] { key });
                }

                addMethod.Invoke(dictionary, new object[] { key, itemValue });
            }

            return dictionary;
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing uses the serializer with the value's runtime type.
            serializer.Serialize(writer, value, value.GetType());
        }
    }
}
