/*
 * Returns a new random Guid on each call, behind IGuidProvider.
 */
using System;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Providers
{
    public class GuidProvider : IGuidProvider
    {
        public Guid NewGuid()
        {
            return Guid.NewGuid();
        }
    }
}
