/*
 * Holds an optional OnDismiss callback that defaults to null, so whoever invokes it must check
 * first.
 */
using System;

namespace ZalvaTo.Lib.Core.Models
{
    public class DisableBiometricsOptions
    {
        public Action OnDismiss { get; set; } = null;
    }
}
