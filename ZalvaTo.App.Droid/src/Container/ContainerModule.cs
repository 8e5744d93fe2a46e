/*
 * Registers the Android implementations behind the shared core interfaces when the container
 * loads. Some services are built at once as constants, others are bound as singletons created on
 * first resolution, and the rest are resolved afresh each time.
 */
using ZalvaTo.App.Droid.Factories;
using ZalvaTo.App.Droid.Factories.Interfaces;
using ZalvaTo.App.Droid.Managers;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Providers;
using ZalvaTo.App.Droid.Providers.Interfaces;
using ZalvaTo.App.Droid.Services;
using ZalvaTo.App.Droid.Services.BitmapLoading;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Flows.Base;
using ZalvaTo.Lib.Core.Flows.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Services.BitmapLoading;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.App.Droid.Container
{
    public class ContainerModule : BaseContainerModule
    {
        public override void Load()
        {
            // Singletons
            Bind<AppCenterReportingManager>().ToConstant(new AppCenterReportingManager());
            // ApplicationManager and ApplicationProvider are constructed here during Load, so
            // App.Instance must already be set when the module loads.
            Bind<IApplicationManager>().ToConstant(new ApplicationManager(App.Instance));
            Bind<IThreadManager>().To<ThreadManager>().InSingletonScope();
            Bind<IApplicationProvider>().ToConstant(new ApplicationProvider(App.Instance));
            // No scope is given, so each resolution of IScreenFactory yields a new ScreenFactory.
            Bind<IScreenFactory>().To<ScreenFactory>();

            // Resolved Singletons
            Bind<IAnalyticsManager>().To<XUAnalyticsManager>().InSingletonScope();
            Bind<IPermissionsManager>().To<PermissionsManager>().InSingletonScope();
            Bind<IAppVersionManager>().To<AppVersionManager>().InSingletonScope();
            Bind<IDeviceManager>().To<DeviceManager>().InSingletonScope();
            Bind<ILocalAuthenticationManager>().To<LocalAuthenticationManager>().InSingletonScope();
            Bind<ILocalStorageManager>().To<SharedPreferencesManager>().InSingletonScope();
            Bind<IASAPPManager>().To<SELRANIAManager>().InSingletonScope();
            Bind<IMelleRiaConnectionManager>().To<MelleRiaConnectionManager>().InSingletonScope();

            // Providers
            Bind<ICultureInfoProvider>().To<CultureInfoProvider>();
            Bind<IFilePathProvider>().To<FilePathProvider>();
            // Not a singleton: each resolution runs the SerilogLogProvider constructor, which
            // replaces the global Serilog logger.
            Bind<ILogProvider>().To<SerilogLogProvider>();
            // Singleton, so every caller shares one IsCurrentlyPresented flag and one announcement
            // timer.
            Bind<IProgressHUDProvider>().To<AndProgressHUDProvider>().InSingletonScope();

            // Services
            Bind<IXPlatformBitmapLoader>().To<XPlatformBitmapLoader>();
            Bind<IKeyboardService>().To<KeyboardService>().InSingletonScope();

            Bind<IPresenter>().To<Injection.Presenter>().InSingletonScope();
            Bind<IFlowManager>().To<FlowManager>().InSingletonScope();
            // Maps a second interface onto the same Presenter type bound to IPresenter above.
            Bind<IViewModelCompleter>().To<Injection.Presenter>().InSingletonScope();
        }
    }
}
