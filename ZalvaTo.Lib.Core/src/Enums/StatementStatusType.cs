/*
 * Statement states, each serialized as its upper-case name. Estimated is value 0 and therefore the
 * default of any unset StatementStatusType field.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum StatementStatusType
    {
        [EnumMember(Value = "ESTIMATED")]
        Estimated,
        [EnumMember(Value = "OPENED")]
        Opened, 
        [EnumMember(Value = "PAID")]
        Paid,
        [EnumMember(Value = "OVERDUE")]
        Overdue,
        [EnumMember(Value = "PENDING")]
        Pending,
        [EnumMember(Value = "CREDIT")]
        Credit,
        [EnumMember(Value = "SCHEDULED")]
        Scheduled
    }
}
