using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Services.Base
{
    /// <summary>
    /// Base for services. The managers are resolved when first used, so a service never takes part
    /// in a construction cycle with them.
    /// </summary>
    public abstract class BaseService
    {
        protected IDynamicConfigurationManager DynamicConfigurationManager => DependencyContainer.Get<IDynamicConfigurationManager>();

        protected IAppVersionManager AppVersionManager => DependencyContainer.Get<IAppVersionManager>();

        protected IDeviceManager DeviceManager => DependencyContainer.Get<IDeviceManager>();
    }
}
