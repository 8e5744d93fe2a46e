/*
 * Device operating system. NotSetYet is value 0, so an unassigned field reads as not set.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum DeviceOSType
    {
        [EnumMember(Value = "NotSetYet")]NotSetYet,
        [EnumMember(Value = "iOS")]IOS,
        [EnumMember(Value = "Android")]Android,
        [EnumMember(Value = "WATCHOS")]WATCHOS
    }
}
