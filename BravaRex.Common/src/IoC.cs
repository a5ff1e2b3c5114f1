/*
 * Provides one process-wide Unity container behind static methods, so callers register and resolve
 * services without holding a container themselves. Instance creates the container the first time
 * any method needs it. The named registration overloads also record each name in
 * typeRegistrations, which is how TryResolveAll finds every named mapping of a type. Clear and
 * CleanUp drop the container so the next call builds a fresh, empty one.
 */
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common
{
    public static class IoC
    {
        /// <summary>
        /// Created lazily by Instance and replaced after Clear or CleanUp; every public method goes
        /// through Instance, so no setup call is required first.
        /// </summary>
        static IUnityContainer container;

        public static T Resolve<T>()
        {
            return Instance().Resolve<T>();
        }
        
        public static T Resolve<T>(string name)
        {
            return Instance().Resolve<T>(name);
        }
        
        public static object Resolve(Type t)
        {
            return Instance().Resolve(t);
        }
        
        public static object Resolve(Type t, string name)
        {
	        return Instance().Resolve(t, name);
        }
        
        
        public static IEnumerable<T> ResolveAll<T>()
        {
            return Instance().ResolveAll<T>();
        }
        
        public static IEnumerable<object> ResolveAll(Type t)
        {
            return Instance().ResolveAll(t);
        }
        
        /// <summary>
        /// Resolves each name recorded by AddRegistration for exactly T, skipping and logging any
        /// that throw, so one bad registration does not stop the rest. Only named registrations
        /// made through overloads that call AddRegistration are found. Example: after
        /// RegisterType&lt;IFoo, A&gt;("a") and RegisterSingleton&lt;IFoo, B&gt;("b"), the result
        /// holds an A and a B, or only the B if resolving "a" throws.
        /// </summary>
        public static IEnumerable<T> TryResolveAll<T>()
        {
            // Dictionary keys are unique and the match is on the exact type, so this yields at
            // most one entry and ignores registrations made under base or derived types.
            IEnumerable<KeyValuePair<Type, HashSet<string>>> definedTypeRegistrations = typeRegistrations.Where(v => v.Key == typeof(T));
            List<T> resolvedTypes = new List<T>();

            foreach(KeyValuePair<Type, HashSet<string>> kvp in definedTypeRegistrations)
            {
                foreach(string p in kvp.Value)
                {
                    try
                    {
                        T newType = Resolve<T>(p);
                        resolvedTypes.Add(newType);
                    }
                    catch(Exception e)
                    {
                        Log.LogWarning("Could not Resolve Type Registration {0}({1})", typeof(T), p);
                        Log.LogWarning(e);
                    }
                }
            }

            return resolvedTypes;
        }

        public static void RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            Instance().RegisterType<TFrom, TTo>();
        }

        /// <summary>
        /// The name is recorded before the container registration so TryResolveAll can find it; the
        /// other named overloads follow the same order.
        /// </summary>
        public static void RegisterType<TFrom, TTo>(string name) where TTo : TFrom
        {
            AddRegistration(typeof(TFrom), name);
            Instance().RegisterType<TFrom, TTo>(name);
        }

        public static void RegisterType(Type interfaceType, Type classType)
        {
            Instance().RegisterType(interfaceType, classType);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not Needed")]
        public static void RegisterSingleton<TType>()
        {
            // ContainerControlledLifetimeManager makes the container return one shared instance
            // for every Resolve of this type until the container is disposed.
            Instance().RegisterType<TType>(new ContainerControlledLifetimeManager());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not Needed")]
        public static void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance().RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not Needed")]
        public static void RegisterSingleton<TFrom, TTo>(string name) where TTo : TFrom
        {
            AddRegistration(typeof(TFrom), name);
            Instance().RegisterType<TFrom, TTo>(name, new ContainerControlledLifetimeManager());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not Needed")]
        public static void RegisterSingleton(Type interfaceType, Type classType)
        {
            Instance().RegisterType(interfaceType, classType, new ContainerControlledLifetimeManager());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not Needed")]
        public static void RegisterSingleton(Type from, Type to, string name)
        {
            AddRegistration(from, name);
            Instance().RegisterType(from, to, name, new ContainerControlledLifetimeManager());
        }

        public static void RegisterInstance(Type interfaceType, object instance)
        {
            Instance().RegisterInstance(interfaceType, instance);
        }

        public static void RegisterInstance<TInterface>(TInterface instance)
        {
            Instance().RegisterInstance(instance);
        }

        public static void RegisterInstance<TInterface>(string name, TInterface instance)
        {
            AddRegistration(typeof(TInterface), name);
            Instance().RegisterInstance(name, instance);
        }

        /// <summary>
        /// Disposes the current container and drops the reference, so the next call builds a new
        /// one. typeRegistrations is kept, so TryResolveAll will still try earlier names against
        /// the new container and log a warning for each that fails.
        /// </summary>
        public static void CleanUp()
        {
            IUnityContainer c = Instance();
            container = null;
            if (c == null)
                return;
            c.Dispose();
        }
        /// <summary>
        /// Drops the reference without disposing the container; typeRegistrations is kept as in
        /// CleanUp.
        /// </summary>
        public static void Clear()
        {
            container = null;
        }

        private static void AddRegistration(Type type, string key)
        {
            if (!typeRegistrations.ContainsKey(type))
            {
                typeRegistrations.Add(type, new HashSet<string>());
            }
            
            // The HashSet ignores a repeated name, so registering the same name twice leaves one
            // entry and TryResolveAll resolves it once.
            typeRegistrations[type].Add(key);
        }

        private static IUnityContainer Instance()
        {
            if (container == null)
            {
                container = new UnityContainer();
            }
            return container;
        }

        /// <summary>
        /// Maps a service type to the names it was registered under; filled only by AddRegistration
        /// and read only by TryResolveAll.
        /// </summary>
        private static Dictionary<Type, HashSet<string>> typeRegistrations = new Dictionary<Type, HashSet<string>>();
    }
}
