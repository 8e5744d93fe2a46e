/*
 * Creates new Guid values behind an interface.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface IGuidProvider
    {
        Guid NewGuid();
    }
}
