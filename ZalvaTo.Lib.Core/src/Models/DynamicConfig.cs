/*
 * Wraps a single TDCSConfig value, which stays null until assigned.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class DynamicConfig
    {
        public TDCSConfig TdcsConfig { get; set; }
    }
}
