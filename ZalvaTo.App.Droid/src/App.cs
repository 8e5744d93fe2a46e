/*
 * Starts the Android application process. OnCreate publishes the instance through a static
 * property and registers an activity lifecycle tracker before anything else. It then builds the
 * dependency container from two container modules. Finally it creates a single authentication
 * handler from container services and attaches it to both the authentication manager and the
 * account manager, so one object receives sign-in, sign-out and account events.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using ZalvaTo.App.Droid.Container;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.PCI.Core.Container;

namespace ZalvaTo.App.Droid
{
    [Application(Label = "Mobile", Icon = "@drawable/ic_launcher", RoundIcon = "@drawable/ic_launcher_round", Name="com.albeto.melleria.ZalvaTo")]
    public class App : Application
    {
        public static App Instance { get; private set; }

        public App(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip) { }

        public override void OnCreate()
        {
            base.OnCreate();
            // Set before Bootstrap so code that runs during container setup can already reach the
            // application through Instance.
            Instance = this;
            RegisterActivityLifecycleCallbacks(Injection.Presenter.ActivityTracker);

            Bootstrap();
        }

        void Bootstrap()
        {
            List<BaseContainerModule> containerModules = new List<BaseContainerModule>
            {
                new Container.ContainerModule(),
                new PCIContainerModule()
            };
            var bootstrapper = new Bootstrapper();
            // The container is filled here, so every DependencyContainer.Get call below must come
            // after this line.
            bootstrapper.Initialize(containerModules);

            // The core reports sign-in, sign-out and account events to these handlers.
            var handler = new Handlers.AuthenticationHandler(DependencyContainer.Get<IThreadManager>(),
                DependencyContainer.Get<IAccountManager>(), DependencyContainer.Get<ILocalAuthenticationManager>());
            DependencyContainer.Get<IAuthenticationManager>().AuthenticationHandler = handler;
            // The same handler instance is given to both managers, so both streams of events reach
            // one object.
            DependencyContainer.Get<IAccountManager>().AccountHandler = handler;
        }
    }

    /// <summary>
    /// The typeof reference below ties the SQLite blob cache type to this class; if this static
    /// constructor ever ran, it would throw.
    /// </summary>
    [Preserve]
    public static class LinkerPreserve
    {
        static LinkerPreserve()
        {
            throw new Exception(typeof(Akavache.Sqlite3.SQLitePersistentBlobCache).FullName);
        }
    }

    public class PreserveAttribute : Attribute
    {
        public PreserveAttribute() { }
    }
}
