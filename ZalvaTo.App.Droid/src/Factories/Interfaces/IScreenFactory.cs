/*
 * Builds the AndroidX Fragment that displays a given navigation element.
 */
using AndroidX.Fragment.App;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Factories.Interfaces
{
    public interface IScreenFactory
    {
        Fragment CreateFragment(NavElement navElement);
    }
}
