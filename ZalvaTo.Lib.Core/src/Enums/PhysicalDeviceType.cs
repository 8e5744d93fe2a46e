/*
 * Hardware kind of a device (phone, smartwatch or tablet), serialized in upper case.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum PhysicalDeviceType
    {
        [EnumMember(Value = "PHONE")]
        Phone,
        [EnumMember(Value = "SMARTWATCH")]
        Smartwatch,
        [EnumMember(Value = "TABLET")]
        Tablet
    }
}
