using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.PCI.Core.Container;
using ZalvaTo.Stubs.Api;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Starts the account servers' stand-in on loopback and builds the core's container with the
    /// PCI module. The app-side managers that 005 binds answer with defaults here.
    /// </summary>
    public sealed class CoreFixture : IAsyncLifetime
    {
        private WebApplication _server;

        public async Task InitializeAsync()
        {
            _server = ApiServer.Build(new[] { "--urls", "http://127.0.0.1:5180" });
            await _server.StartAsync();
            new Bootstrapper().Initialize(new List<BaseContainerModule> { new PCIContainerModule(), new AppSideModule() });
        }

        public Task DisposeAsync() => _server.StopAsync();

        private class AppSideModule : BaseContainerModule
        {
            public override void Load()
            {
                Bind<IAppVersionManager>().ToConstant(Defaults<IAppVersionManager>());
                Bind<IAnalyticsManager>().ToConstant(Defaults<IAnalyticsManager>());
                Bind<IDeviceManager>().ToConstant(Defaults<IDeviceManager>());
                Bind<ICultureInfoProvider>().ToConstant(Defaults<ICultureInfoProvider>());
                Bind<ILogProvider>().ToConstant(Defaults<ILogProvider>());
            }
        }

        private static T Defaults<T>() => DispatchProxy.Create<T, DefaultsProxy>();

        public class DefaultsProxy : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var type = targetMethod.ReturnType;
                if (type == typeof(Task)) return Task.CompletedTask;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = type.GetGenericArguments()[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
                }
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }
    }

    [CollectionDefinition(nameof(CoreFixture))]
    public class CoreCollection : ICollectionFixture<CoreFixture> { }
}
