/*
 * Starts the core library: it builds the dependency container from the core module plus the
 * caller's modules. It then sets the culture for localized strings from the container's culture
 * provider.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Helpers
{
    public class Bootstrapper
    {
        public void Initialize(List<BaseContainerModule> appContainerModules)
        {
            // Must run before ConfigureCultureInfo, which resolves its provider from the built
            // container.
            ConfigureDependencyContainer(appContainerModules);
            ConfigureCultureInfo();
        }

        private void ConfigureDependencyContainer(List<BaseContainerModule> appContainerModules)
        {
            var allContainerModules = new List<BaseContainerModule> { new ContainerModule() };
            allContainerModules.AddRange(appContainerModules);

            DependencyContainer.Build(allContainerModules);
        }

        private void ConfigureCultureInfo()
        {
            var cultureInfoProvider = DependencyContainer.Get<ICultureInfoProvider>();
            LocalizedStrings.Culture = cultureInfoProvider.CultureInfo;
        }
    }
}
