/*
 * Takes deep link parameters as a string dictionary and returns an untyped object.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Presenter
{
    public interface IHandleDeepLinkParams
    {
        object HandleDeepLinkParams(Dictionary<string, string> data);
    }
}
