/*
 * Abstract Ninject module base that adds nothing to NinjectModule itself.
 */
using Ninject.Modules;

namespace ZalvaTo.Lib.Core.Container
{
    using Ninject.Modules;

    public abstract class BaseContainerModule : NinjectModule
    {
    }
}
