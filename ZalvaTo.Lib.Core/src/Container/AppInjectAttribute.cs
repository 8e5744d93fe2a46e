/*
 * Ninject inject attribute subtype that adds no behaviour of its own.
 */
using Ninject;

namespace ZalvaTo.Lib.Core.Container
{
    public class AppInjectAttribute : InjectAttribute
    {
    }
}
