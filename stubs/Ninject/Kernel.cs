// Stand-in for the Ninject container (not served by the package registry): only the members
// IoCService calls — Bind<T>().To<TImpl>() / ToSelf() with singleton or transient scope, and
// Get<T>() with constructor injection of bound and concrete types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
        T Get<T>();
        object Get(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Binding> _bindings = new Dictionary<Type, Binding>();
        private readonly object _sync = new object();

        public IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding(typeof(T));
            lock (_sync)
                _bindings[typeof(T)] = binding;
            return new BindingSyntax<T>(binding);
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public IEnumerable<object> GetAll(Type service)
        {
            Binding binding;
            lock (_sync)
                _bindings.TryGetValue(service, out binding);
            return binding == null ? Enumerable.Empty<object>() : new[] { Resolve(binding, new Stack<Type>()) };
        }

        public object Get(Type service)
        {
            return Get(service, new Stack<Type>());
        }

        private object Get(Type service, Stack<Type> path)
        {
            if (service == typeof(IKernel))
                return this;
            Binding binding;
            lock (_sync)
                _bindings.TryGetValue(service, out binding);
            if (binding != null)
                return Resolve(binding, path);
            if (service.IsAbstract || service.IsInterface)
                throw new ActivationException("No binding for " + service.FullName);
            return Create(service, path);
        }

        private object Resolve(Binding binding, Stack<Type> path)
        {
            if (!binding.Singleton)
                return Create(binding.Implementation, path);
            lock (binding)
            {
                if (binding.Instance == null)
                    binding.Instance = Create(binding.Implementation, path);
                return binding.Instance;
            }
        }

        private object Create(Type type, Stack<Type> path)
        {
            if (path.Contains(type))
                throw new ActivationException("Cyclical dependency on " + type.FullName);
            var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new ActivationException("No public constructor on " + type.FullName);
            path.Push(type);
            try
            {
                var arguments = constructor.GetParameters().Select(p => Get(p.ParameterType, path)).ToArray();
                return constructor.Invoke(arguments);
            }
            finally
            {
                path.Pop();
            }
        }
    }

    internal class Binding
    {
        public Binding(Type service)
        {
            Implementation = service;
        }

        public Type Implementation;
        public bool Singleton;
        public object Instance;
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingInSyntax<T> ToSelf();
    }

    public interface IBindingInSyntax<T>
    {
        void InSingletonScope();
        void InTransientScope();
    }

    internal class BindingSyntax<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
    {
        private readonly Binding _binding;

        public BindingSyntax(Binding binding)
        {
            _binding = binding;
        }

        public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T
        {
            _binding.Implementation = typeof(TImplementation);
            return this;
        }

        public IBindingInSyntax<T> ToSelf()
        {
            _binding.Implementation = typeof(T);
            return this;
        }

        public void InSingletonScope()
        {
            _binding.Singleton = true;
        }

        public void InTransientScope()
        {
            _binding.Singleton = false;
        }
    }
}
