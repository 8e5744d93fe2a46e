/*
 * Holds one process-wide Ninject kernel behind static methods, so code without constructor
 * injection can still resolve or inject dependencies. Get, Inject and BindInstance throw until
 * Build sets a kernel; TryGet returns false instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Ninject.Modules;

namespace ZalvaTo.Lib.Core.Container
{
    public static class DependencyContainer
    {
        private static IKernel _kernel;

        public static void Build(List<BaseContainerModule> modules)
        {
            NinjectSettings settings = new NinjectSettings();
            // These settings let the kernel inject non-public members, including private
            // properties declared on base classes.
            settings.InjectNonPublic = true;
            settings.InjectParentPrivateProperties = true;

            INinjectModule[] moduleArray = modules.ToArray();
            var kernel = new StandardKernel(settings, moduleArray);
            Build(kernel);
        }

        public static void Build(IKernel kernel)
        {
            // Replaces any earlier kernel, so later calls resolve only from this one.
            _kernel = kernel;
        }

        public static T Get<T>(string name = null)
        {
            if (_kernel == null)
            {
                throw new NullReferenceException("IKernel Container is null");
            }

            return _kernel.Get<T>(name);
        }

        public static bool TryGet<T>(out T parameter, string name = null)
        {
            parameter = default(T);

            if (_kernel == null)
            {
                return false;
            }

            // Only a missing kernel yields false; if the kernel cannot resolve T, its exception
            // still propagates.
            parameter = _kernel.Get<T>(name);

            return true;
        }

        public static void Inject(object obj)
        {
            if (_kernel == null)
            {
                throw new NullReferenceException("IKernel Container is null");
            }

            _kernel.Inject(obj);
        }

        public static void BindInstance<T>(T instance)
        {
            if (_kernel == null)
            {
                throw new NullReferenceException("IKernel Container is null");
            }

            // ToConstant makes every later Get of T return this same instance.
            _kernel.Bind<T>().ToConstant(instance);
        }
    }
}
