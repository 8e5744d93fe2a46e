/*
 * Names two device platforms, and EnumMember gives each one the exact string used when it is
 * serialized.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum DeviceType
    {
        [System.Runtime.Serialization.EnumMember(Value = "iOS")]
        IOS = 0,
        [System.Runtime.Serialization.EnumMember(Value = "Android")]
        Android = 1
    }
}
