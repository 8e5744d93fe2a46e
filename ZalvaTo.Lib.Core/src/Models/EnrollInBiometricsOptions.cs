using System;
namespace ZalvaTo.Lib.Core.Models
{
    /// <summary>
    /// Options for the biometrics enrollment prompt.
    /// </summary>
    public class EnrollInBiometricsOptions
    {
        public Action OnDismiss { get; set; } = null;
        /// <summary>
        /// When true, enables the users biometric - false disables it.
        /// </summary>
        public bool IsEnabledInSettings { get; set; } = false;
    }
}
