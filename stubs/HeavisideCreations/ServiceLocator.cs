// Replacement for the HeavisideCreations framework's service locator, written from its callers:
// the host registers an instance by type and the talk controllers resolve it.
using System;
using System.Collections.Generic;

namespace HeavisideCreations
{
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> s_Instances = new Dictionary<Type, object>();

        public static void Register<T>( T instance )
        {
            s_Instances[typeof( T )] = instance;
        }

        public static T Resolve<T>()
        {
            if ( !s_Instances.TryGetValue( typeof( T ), out var instance ) )
            {
                throw new InvalidOperationException( $"No {typeof( T ).Name} is registered." );
            }
            return (T)instance;
        }
    }
}
