/*
 * Local error causes: outdated app or no enrolled fingerprints.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum LocalExceptionType
    {
        AppOutdated,
        BiometricsNoFingerprintsEnrolled
    }
}
