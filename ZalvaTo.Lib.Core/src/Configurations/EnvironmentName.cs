/*
 * Backend environments with explicit values; Unknown is 0, the value of an unset field.
 */
namespace ZalvaTo.Lib.Core.Configurations
{
    public enum EnvironmentName
    {
        Unknown = 0,
        dev_mock = 1,
        dev_bmw_sit = 2,
        dev_audi_sst = 3,
        dev_mg_int = 4
    }
}
