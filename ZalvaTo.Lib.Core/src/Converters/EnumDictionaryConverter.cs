/*
 * Reads a JSON object into a generic dictionary whose keys or values may be enums, turning each
 * property name into a key and each property value into a value, and writes dictionaries back with
 * enums as names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ZalvaTo.Lib.Core.Converters
{
    public class EnumDictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Accepts any type implementing a closed IDictionary<,>, but ReadJson then takes the
            // key and value types from objectType's own first two generic arguments.
            return objectType.GetTypeInfo().ImplementedInterfaces.Any(t =>
                t.GetTypeInfo().IsGenericType && t.GetGenericTypeDefinition() == typeof(IDictionary<,>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var jObject = JObject.Load(reader);

            // Requires a public parameterless constructor.
            var target = Activator.CreateInstance(objectType);

            Type keyType = objectType.GetTypeInfo().GenericTypeArguments[0];
            Type valueType = objectType.GetTypeInfo().GenericTypeArguments[1];

            var methods =
                typeof(IDictionary<,>).MakeGenericType(keyType, valueType)
                    .GetRuntimeMethods();

            var addMethod = methods.First(method => method.Name == "Add");
            var removeMethod = methods.First(method => method.Name == "Remove");
            var containsKeyMethod = methods.First(method => method.Name == "ContainsKey");

            foreach (var item in jObject)
            {
                object key;
                if (keyType.IsEnum)
                {
                    // An enum key is matched by exact member name; an unknown name falls back to
                    // the enum's zero value instead of failing.
                    key = Enum.IsDefined(keyType, item.Key) ? Enum.Parse(keyType, item.Key) : Activator.CreateInstance(keyType);
                }
                else if (keyType == typeof(string))
                {
                    key = item.Key;
                }
                else
                {
                    // Other key types parse the property name as JSON text, e.g. "42" becomes 42
                    // for an int key.
                    key = JsonConvert.DeserializeObject(item.Key.ToString(), keyType);
                }

                object value;
                if (valueType.IsEnum)
                {
                    value = Enum.IsDefined(valueType, item.Value.ToString()) ? Enum.Parse(valueType, item.Value.ToString()) : Activator.CreateInstance(valueType);
                }
                else
                {
                    value = item.Value.ToObject(valueType);
                }

                // Several unknown enum names map to the same zero key, so any existing entry is
                // removed first and the later property wins; Add alone would throw on the
                // duplicate.
                if ((bool)containsKeyMethod.Invoke(target, new object[] { key }))
                {
                    removeMethod.Invoke(target, new object[] { key });
                }

                addMethod.Invoke(target, new[] { key, value });
            }

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Enums are written by name, the form ReadJson matches on.
            serializer.Converters.Add(new StringEnumConverter());
            serializer.Serialize(writer, value, value.GetType());
        }
    }
}
