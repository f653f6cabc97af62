// Stand-in for DryIoc, which is not served here: a small container of its own with only the members
// that Ioc.cs calls. Services are built through their largest public constructor, whose parameters
// are resolved from the container; a singleton registration makes its instance once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DryIoc
{
    public class Container
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public Container()
        {
        }

        // This container always interprets, so the rules change nothing.
        public Container(Rules rules)
        {
        }

        public void Register<TService, TImplementation>(Reuse reuse = null) where TImplementation : TService
        {
            Add(typeof(TService), () => Construct(typeof(TImplementation)), reuse);
        }

        public void Register<TService>(Reuse reuse = null)
        {
            Register<TService, TService>(reuse);
        }

        public void RegisterDelegate<TService>(Func<Container, TService> factory, Reuse reuse = null)
        {
            Add(typeof(TService), () => factory(this), reuse);
        }

        public void UseInstance(object instance)
        {
            _factories[instance.GetType()] = () => instance;
        }

        internal object Resolve(Type type)
        {
            if (!_factories.TryGetValue(type, out var factory))
                throw new InvalidOperationException($"{type} is not registered.");
            return factory();
        }

        private void Add(Type service, Func<object> factory, Reuse reuse)
        {
            if (reuse == Reuse.Singleton)
            {
                var instance = new Lazy<object>(factory);
                factory = () => instance.Value;
            }
            _factories[service] = factory;
        }

        private object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }

    public class Rules
    {
        public static Rules Default { get; } = new Rules();

        public Rules WithUseInterpretation()
        {
            return this;
        }
    }

    public class Reuse
    {
        public static Reuse Singleton { get; } = new Reuse();
    }

    public static class Resolver
    {
        public static T Resolve<T>(Container container)
        {
            return (T)container.Resolve(typeof(T));
        }

        public static object Resolve(Container container, Type type)
        {
            return container.Resolve(type);
        }
    }
}
