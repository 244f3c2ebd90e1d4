/*
 * Stand-in for XLabs.IoC's Resolver, which no registry serves: a process-wide map from a type to
 * the one instance that the app registered for it.
 */
using System;
using System.Collections.Concurrent;

namespace XLabs.Ioc
{
    public static class Resolver
    {
        private static readonly ConcurrentDictionary<Type, object> Instances = new ConcurrentDictionary<Type, object>();

        public static void Register<T>(T instance) where T : class
        {
            Instances[typeof(T)] = instance;
        }

        /// <summary>
        /// Gives null when nothing is registered for T.
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            object instance;
            return Instances.TryGetValue(typeof(T), out instance) ? (T)instance : null;
        }
    }
}
