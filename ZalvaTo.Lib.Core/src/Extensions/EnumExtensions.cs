using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Extensions
{
    /// <summary>
    /// Extension methods for enums
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the custom attribute of a type
        /// </summary>
        /// <typeparam name="TAttribute">The type of the attribute.</typeparam>
        /// <param name="value">Enum Type</param>
        /// <returns>TAttribute.</returns>
        public static TAttribute GetAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            var enumType = value.GetType();
            // GetName returns null for a value with no named member, such as a cast integer or
            // combined flags. GetField then throws ArgumentNullException.
            var name = Enum.GetName(enumType, value);
            // Only attributes declared on the member itself are read. SingleOrDefault throws if
            // more than one of that type is present.
            return enumType.GetField(name).GetCustomAttributes(false).OfType<TAttribute>().SingleOrDefault();
        }

        /// <summary>
        /// Returns the EnumMemberAttribute value.
        /// </summary>
        /// <param name="enumInstance">The enum instance.</param>
        /// <returns>Enum Instance</returns>
        public static string GetValue(this Enum enumInstance)
        {
            var attr = enumInstance.GetAttribute<EnumMemberAttribute>();

            // Returns null when the member has no EnumMemberAttribute.
            return attr != null ? attr.Value : null;
        }
    }
}
