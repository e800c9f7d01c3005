// Stand-in for MvvmCross.Platform (MvvmCross 4): the IoC container with constructor injection, its registration helpers, main-thread dispatch, value converters and colours.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        private static readonly ConcurrentDictionary<Type, Func<object>> Registrations = new ConcurrentDictionary<Type, Func<object>>();

        /// <summary>Forgets every registration; a setup calls it before it registers anew.</summary>
        public static void ClearAll() => Registrations.Clear();

        public static T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        /// <summary>
        /// A type that was never registered resolves to null in this stub, unlike MvvmCross, which
        /// throws; IocConstruct turns that null into its own InvalidOperationException.
        /// </summary>
        public static object Resolve(Type type) => Registrations.TryGetValue(type, out var factory) ? factory() : null;

        public static void RegisterType<TInterface, TType>() where TType : TInterface =>
            Registrations[typeof(TInterface)] = () => IocConstruct(typeof(TType));

        public static void RegisterSingleton<TInterface>(TInterface obj) => Registrations[typeof(TInterface)] = () => obj;

        internal static void RegisterFactory(Type type, Func<object> factory) => Registrations[type] = factory;

        /// <summary>Builds the type through its widest public constructor, resolving each parameter.</summary>
        public static object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)
                ?? throw new InvalidOperationException($"{type.Name} needs {p.ParameterType.Name}, which is not registered")).ToArray();
            return constructor.Invoke(arguments);
        }

        public static void Error(string format, params object[] args) => Console.Error.WriteLine(format, args);
    }
}

namespace MvvmCross.Platform.IoC
{
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }
        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix) => types.Where(t => t.Name.EndsWith(suffix));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>Each class is built once, when one of its interfaces is first resolved.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var instance = new Lazy<object>(() => Mvx.IocConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    Mvx.RegisterFactory(serviceType, () => instance.Value);
            }
        }
    }
}

namespace MvvmCross.Platform.Core
{
    public abstract class MvxMainThreadDispatchingObject
    {
        /// <summary>Nothing is drawn here, so the work runs at once on the calling thread.</summary>
        protected void InvokeOnMainThread(Action action) => action();
    }
}

namespace MvvmCross.Platform.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Convert((TFrom)value, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}

namespace MvvmCross.Platform.UI
{
    public class MvxColor
    {
        public MvxColor(int r, int g, int b, int a) { R = r; G = g; B = b; A = a; }
        public int R { get; }
        public int G { get; }
        public int B { get; }
        public int A { get; }
    }
}
