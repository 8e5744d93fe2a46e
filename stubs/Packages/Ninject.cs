// Stands in for Ninject: a small container with modules, bindings, singleton scope, constructor and [Inject] member injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Infrastructure.Language;
using Ninject.Modules;

namespace Ninject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class InjectAttribute : Attribute { }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public class NinjectSettings
    {
        public bool InjectNonPublic { get; set; }
        public bool InjectParentPrivateProperties { get; set; }
    }

    public interface IKernel
    {
        T Get<T>(string name = null);
        object Get(Type service, string name = null);
        void Inject(object instance);
        BindingBuilder<T> Bind<T>();
    }

    public class BindingBuilder<T>
    {
        internal readonly StandardKernel.Binding Binding;
        internal BindingBuilder(StandardKernel.Binding binding) { Binding = binding; }

        public BindingBuilder<T> To<TImplementation>() where TImplementation : T
        {
            Binding.Implementation = typeof(TImplementation);
            return this;
        }

        public BindingBuilder<T> ToSelf() => To<T>();

        public BindingBuilder<T> ToConstant(T value)
        {
            Binding.Instance = value;
            Binding.HasInstance = true;
            Binding.Singleton = true;
            return this;
        }

        public BindingBuilder<T> InSingletonScope()
        {
            Binding.Singleton = true;
            return this;
        }
    }

    public class StandardKernel : IKernel
    {
        internal class Binding
        {
            public Type Service, Implementation;
            public bool Singleton, HasInstance;
            public object Instance;
        }

        private readonly NinjectSettings _settings;
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        private readonly object _sync = new object();
        [ThreadStatic] private static List<Type> _activating;

        public StandardKernel(NinjectSettings settings, params INinjectModule[] modules)
        {
            _settings = settings ?? new NinjectSettings();
            foreach (var module in modules)
            {
                module.OnLoad(this);
            }
        }

        public BindingBuilder<T> Bind<T>()
        {
            var binding = new Binding { Service = typeof(T) };
            lock (_sync)
            {
                if (!_bindings.TryGetValue(typeof(T), out var list))
                {
                    _bindings[typeof(T)] = list = new List<Binding>();
                }
                list.Add(binding);
            }
            return new BindingBuilder<T>(binding);
        }

        public T Get<T>(string name = null) => (T)Get(typeof(T), name);

        public object Get(Type service, string name = null)
        {
            if (name != null)
            {
                throw new ActivationException($"No binding named '{name}' for {service.FullName}.");
            }
            if (service == typeof(IKernel) || service == typeof(StandardKernel))
            {
                return this;
            }
            var binding = FindBinding(service);
            if (binding == null)
            {
                if (!IsSelfBindable(service))
                {
                    throw new ActivationException($"No binding is available for {service.FullName}.");
                }
                return Create(service);
            }
            if (!binding.Singleton)
            {
                return Create(Target(binding));
            }
            lock (_sync)
            {
                if (!binding.HasInstance)
                {
                    binding.Instance = Create(Target(binding));
                    binding.HasInstance = true;
                }
                return binding.Instance;
            }
        }

        public void Inject(object instance)
        {
            var concrete = instance.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = concrete; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(flags).Where(p => p.HasAttribute(typeof(InjectAttribute))))
                {
                    var setter = property.GetSetMethod(true);
                    if (setter != null && MayInject(setter.IsPublic, setter.IsPrivate, type != concrete))
                    {
                        setter.Invoke(instance, new[] { Get(property.PropertyType) });
                    }
                }
                foreach (var field in type.GetFields(flags).Where(f => f.HasAttribute(typeof(InjectAttribute))))
                {
                    if (!field.IsInitOnly && MayInject(field.IsPublic, field.IsPrivate, type != concrete))
                    {
                        field.SetValue(instance, Get(field.FieldType));
                    }
                }
            }
        }

        private bool MayInject(bool isPublic, bool isPrivate, bool inParent) =>
            isPublic || (_settings.InjectNonPublic && (!isPrivate || !inParent || _settings.InjectParentPrivateProperties));

        private Binding FindBinding(Type service)
        {
            lock (_sync)
            {
                return _bindings.TryGetValue(service, out var list) && list.Count > 0 ? list[list.Count - 1] : null;
            }
        }

        private static Type Target(Binding binding) =>
            binding.Implementation ?? (IsSelfBindable(binding.Service) ? binding.Service
                : throw new ActivationException($"The binding for {binding.Service.FullName} has no target."));

        private static bool IsSelfBindable(Type type) =>
            !type.IsInterface && !type.IsAbstract && !type.IsValueType && type != typeof(string) && !type.ContainsGenericParameters;

        private bool CanResolve(ParameterInfo parameter) =>
            parameter.HasDefaultValue || parameter.ParameterType == typeof(IKernel) ||
            FindBinding(parameter.ParameterType) != null || IsSelfBindable(parameter.ParameterType);

        private object Create(Type type)
        {
            _activating = _activating ?? new List<Type>();
            if (_activating.Contains(type))
            {
                throw new ActivationException("Cyclical dependency: " + string.Join(" -> ", _activating.Concat(new[] { type }).Select(t => t.Name)));
            }
            _activating.Add(type);
            try
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | (_settings.InjectNonPublic ? BindingFlags.NonPublic : 0);
                var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
                if (constructors.Length == 0)
                {
                    constructors = type.GetConstructors(flags);
                }
                var constructor = constructors
                    .OrderByDescending(c => c.HasAttribute(typeof(InjectAttribute)))
                    .ThenByDescending(c => c.GetParameters().All(CanResolve))
                    .ThenByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault() ?? throw new ActivationException($"{type.FullName} has no usable constructor.");
                var arguments = constructor.GetParameters()
                    .Select(p => p.HasDefaultValue && FindBinding(p.ParameterType) == null && !IsSelfBindable(p.ParameterType)
                        ? p.DefaultValue : Get(p.ParameterType))
                    .ToArray();
                object instance;
                try
                {
                    instance = constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                Inject(instance);
                return instance;
            }
            finally
            {
                _activating.Remove(type);
            }
        }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule
    {
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public abstract void Load();

        public BindingBuilder<T> Bind<T>() => Kernel.Bind<T>();
    }
}

namespace Ninject.Infrastructure.Language
{
    public static class ExtensionsForMemberInfo
    {
        public static bool HasAttribute(this MemberInfo member, Type attributeType) => member.IsDefined(attributeType, true);
    }
}
