/*
 * Keeps one shared container that maps a type, the T given at registration, to one instance;
 * registering the same type again replaces the earlier instance, and resolving a type never
 * registered throws.
 */
using System;
using System.Collections.Generic;

namespace asap.core
{
    public static class GContext
    {
        public static Container container = new Container();
    }

    public class Container
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void RegisterInstance<T>(T instance)
        {
            instances[typeof(T)] = instance;
        }

        public T Resolve<T>(string name)
        {
            return (T)instances[typeof(T)];
        }
    }
}
