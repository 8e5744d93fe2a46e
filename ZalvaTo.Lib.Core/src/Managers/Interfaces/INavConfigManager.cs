/*
 * Loads navigation configuration asynchronously and exposes the primary navigation elements
 * through a get-only list property.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.Providers;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface INavConfigManager
    {
        Task LoadNavConfig();

        List<NavElement> PrimaryNavElements { get; }
    }
}
